/*
 * Shows a message on a list that has no entries: the caller picks one of five cases, and
 * F_SetNoneInfo writes the matching Chinese text into Lab_info.
 */
using UnityEngine;

/// <summary>
/// 列表没有内容时的提示
/// </summary>
public class NoneItemBtn : MonoBehaviour
{
	public enum EM_NoneItemStyle
	{
		EQU, // 没有装备
		Props, // 没有道具
		SJ_NoneXianJi, // 没有可献祭（强化素材）的神将
		SJ_NoneZS, // 没有可转生的神将
		SJ_NoneZSXianJi, // 没有转生用的神将
	}

	public UILabel Lab_info; // 提示文字

	public void F_SetNoneInfo(EM_NoneItemStyle style)
	{
		// A value outside the five cases leaves the label's text unchanged.
		switch (style)
		{
		case EM_NoneItemStyle.EQU:
			Lab_info.text = "没有装备";
			break;
		case EM_NoneItemStyle.Props:
			Lab_info.text = "没有道具";
			break;
		case EM_NoneItemStyle.SJ_NoneXianJi:
			Lab_info.text = "没有可献祭的神将";
			break;
		case EM_NoneItemStyle.SJ_NoneZS:
			Lab_info.text = "没有可转生的神将";
			break;
		case EM_NoneItemStyle.SJ_NoneZSXianJi:
			Lab_info.text = "没有转生所需的神将";
			break;
		}
	}
}
