using UnityEngine;

//左边碎片列表：显示当前法宝的各个碎片按钮
public class BasicUIMgr_Duobao : MonoBehaviour 
{
	public DuobaoShatterBtn[] ShatterBtns;	//碎片按钮（按碎片顺序）

	private int nShatterCount = 0;			//当前法宝的碎片数量
	private int nShatterIdStart = 0;		//当前法宝的起始碎片id

	//--------------------------------------------------------
	// function	: 打开一个法宝的碎片列表
	// interface: public
	// input	: int 碎片数量, int 起始碎片id
	// output	: void
	//--------------------------------------------------------	
	public void F_OpenLayer(int _ShatterCount,int _ShatterIdStart)
	{
		nShatterCount = _ShatterCount;
		nShatterIdStart = _ShatterIdStart;
		F_RefUILayer();
	}

	//--------------------------------------------------------
	// function	: 刷新碎片列表（合成、收宝后数量会变）
	// interface: public
	// input	: void
	// output	: void
	//--------------------------------------------------------	
	public void F_RefUILayer()
	{
		if(ShatterBtns == null)
		{
			return;
		}
		for(int i = 0; i < ShatterBtns.Length; i++)
		{
			if(ShatterBtns[i] == null)
			{
				continue;
			}
			bool isShow = i < nShatterCount;
			ShatterBtns[i].gameObject.SetActive(isShow);
			if(isShow)
			{
				ShatterBtns[i].F_SetShatter(nShatterIdStart + i);
			}
		}
	}
}
