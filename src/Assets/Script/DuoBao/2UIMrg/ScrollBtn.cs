/*
 * An arrow button for the top scroll bar. On click it asks the ScrollLayerMgr whether the bar can
 * move in this button's direction, and shifts the bar's index only when that check returns true.
 */
using UnityEngine;

public class ScrollBtn : MonoBehaviour 
{

	public enum LeftOrRight 
	{
		left = 1,
		right = 2
	}


	public GameObject ScrollLayer_MgrObj;
	public LeftOrRight m_LeftOrRight;		// 左上右下
	public ScrollLayerMgr n_ScrollLayerMgr;
	public GameObject n_ScrollPanel;		//最上层滚动栏 panel		
	public UIPanel n_ScrollPanelScript;		//最上层滚动栏 panel script
	
	private float n_Speed = 130;			//每次移动是否放在外面
	
	void OnClick()
	{
		if(m_LeftOrRight == LeftOrRight.left)
		{
		  	if(n_ScrollLayerMgr.F_CheckTopBarMoveStatus(LeftOrRight.left))
			{
				n_ScrollLayerMgr.F_SetTopBarIndex(LeftOrRight.left);	
			}
		}
		else if(m_LeftOrRight == LeftOrRight.right)
		{
			if(n_ScrollLayerMgr.F_CheckTopBarMoveStatus(LeftOrRight.right))
			{
				n_ScrollLayerMgr.F_SetTopBarIndex(LeftOrRight.right);				
			}
		}
	}
}
