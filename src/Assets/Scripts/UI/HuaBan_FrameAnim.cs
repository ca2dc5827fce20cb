/*
 * Holds frame count, sprite list and per-frame distance settings for a petal-falling sprite
 * animation.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 花瓣飘落动画贴图使用
/// </summary>
public class HuaBan_FrameAnim : MonoBehaviour {
	
	private int Frame_Count;//当前动画用到的图片张数
	private List<UIAtlas.Sprite> List_spriteName;
	
	public float Frame_Dic = 0.06f;//每帧动画距离
	
	void Start () {
	}
	
}
