/*
 * Only stores DuobaoShatterBtn and TitleBtnView references, with no behaviour.
 */
using UnityEngine;
//处理多宝4-2的指导动作

public class BeginnerGuideTreasureHelper : MonoBehaviour
{
	public DuobaoShatterBtn shatter4_2_btn;
	public TitleBtnView view;
	public BeginnerGuideTreasureHelper ()
	{


	}

}
