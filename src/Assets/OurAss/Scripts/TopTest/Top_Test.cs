/*
 * Shows a fixed leaderboard rank of 15 as sprite digits when the scene starts. showPicByTopNum
 * counts the decimal digits and splits the rank into m_Bits, most significant digit first.
 * getPicByNum then hides all four sprites and enables one of three displays. Ranks 1 to 3 get a
 * medal sprite, ranks below 10 get one digit sprite, and ranks below 100 get tens and ones
 * sprites. Digit sprites are named by the digit strings themselves.
 */
using UnityEngine;
using System.Collections.Generic;

public class Top_Test : MonoBehaviour {
	
	//这里小图片用的title图集
 	public GameObject spr_BitsOnly_GYJ;  	//显示 I 号码 II 号码的  
	public GameObject spr_BitsOnly; 	//只显示个两为的  
	public GameObject spr_Bits;   		//显示两个的个位  
	public GameObject spr_TenBits;  	//显示两个的 十位  
	private int n_Bits = 0;  //分配的位数  
	
	private int TopNum = 1;		//排行榜名次
	
	private List<int> m_Bits = new List<int>();	//分配的位数  
	void Start () 
	{
		TopNum = 15;
		showPicByTopNum(TopNum);
	}
	
	
	void showPicByTopNum(int n_TopNum)
	{
		//根据n_TopNum显示图集 
		bool bIsLoop = true;
		int i = 1;
		while(bIsLoop)
		{
			// Counts digits by dividing by growing powers of ten. For 15, i = 1 gives 15, i = 10
			// gives 1 and i = 100 gives 0, so n_Bits ends at 2; for 0 the loop stops at once with
			// no digits.
			if(n_TopNum / i !=0)
			{
				n_Bits = n_Bits + 1;
			}
			else
			{
				bIsLoop = false;
			}
			i = i * 10;
		}
		//计算多个数字占据的位数  
		for(int j = 0; j < n_Bits; j++)
		{
			int temp = 0;
			// For 15 with two digits, j = 0 takes 15 / 10 = 1 and leaves 5, then j = 1 takes 5 / 1
			// = 5, so m_Bits is [1, 5].
			int nPow = (int)Mathf.Pow(10,(n_Bits - 1 - j));
			temp = n_TopNum / nPow;
			m_Bits.Add(temp);
			n_TopNum = n_TopNum - nPow * temp;
		}
		// The field TopNum is passed because the split has reduced n_TopNum to zero.
		getPicByNum(TopNum);
	}
	
	//这里的num小于 100
	void getPicByNum(int n_Num)
	{
		// All four sprites are hidden first so only the one chosen below shows.
		spr_BitsOnly_GYJ.GetComponent<UISlicedSprite>().enabled = false;
		spr_BitsOnly.GetComponent<UISlicedSprite>().enabled = false;
		spr_Bits.GetComponent<UISlicedSprite>().enabled = false;
		spr_TenBits.GetComponent<UISlicedSprite>().enabled = false;

		// An out-of-range rank logs an error and leaves every sprite hidden.
		if(n_Num <= 0 || n_Num >= 100)
		{
			Debug.LogError("getPicByNum()  n_Num is error  ");
			return;
		}
		else
		{
			bool isGYJ = false;
			//是否是独立的 
			if(n_Num == 1 || n_Num == 2 || n_Num == 3)
			{
				isGYJ = true;
			}
			
			if(isGYJ)//如果是独立的
			{
				if(n_Num == 1)
				{
					spr_BitsOnly_GYJ.GetComponent<UISlicedSprite>().enabled = true;
					spr_BitsOnly_GYJ.GetComponent<UISlicedSprite>().spriteName = "No1";
				}
				else if(n_Num == 2)
				{
					spr_BitsOnly_GYJ.GetComponent<UISlicedSprite>().enabled = true;
					spr_BitsOnly_GYJ.GetComponent<UISlicedSprite>().spriteName = "No2";
				}
				else if(n_Num == 3)
				{
					spr_BitsOnly_GYJ.GetComponent<UISlicedSprite>().enabled = true;
					spr_BitsOnly_GYJ.GetComponent<UISlicedSprite>().spriteName = "No3";
				}
			}
			else //如果不是独立的 
			{
				//直接在这里构造 字符串  
				if(n_Num < 10)  //只显示1位  
				{
					string temp = n_Num.ToString();
					spr_BitsOnly.GetComponent<UISlicedSprite>().enabled = true;
					spr_BitsOnly.GetComponent<UISlicedSprite>().spriteName = temp;
				}
				else if(n_Num < 100)
				{
					spr_Bits.GetComponent<UISlicedSprite>().enabled = true;
					// m_Bits[0] is the tens digit and m_Bits[1] the ones, so 15 shows "1" and "5".
					// This relies on showPicByTopNum having split the same number first.
					spr_Bits.GetComponent<UISlicedSprite>().spriteName =  m_Bits[1].ToString();
					
					spr_TenBits.GetComponent<UISlicedSprite>().enabled = true;
					spr_TenBits.GetComponent<UISlicedSprite>().spriteName = m_Bits[0].ToString();
				}
			}
		}
	}
}
