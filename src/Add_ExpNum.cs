/*
 * Shows floating "+N" experience numbers after kills. Each frame, Update polls DelegateMgr for a
 * pending experience amount. A value other than -1 means one is waiting: it is scaled by 2 and the
 * player's experience bonus, credited to PlayerDB, written onto the next of three rotating labels,
 * and animated through FontMove, then cleared. An amount queued through F_SetNum is only
 * displayed, never credited, and is handled only on a frame when DelegateMgr has nothing pending.
 */
using UnityEngine;
//杀掉怪物显示加的经验
public class Add_ExpNum: MonoBehaviour {
		
	private int n_ShowNum = 0;
	
	private DBManager script_DBManager;
	
	private DelegateMgr script_DelegateMgr;
	
	public GameObject[] Obj_Font;//应该显示3个Effect_FontAniText
	
	
	
	private int FontTmp = -1;
	
	private int FirstNum = - 1;
	
	void Start () 
	{
		script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		script_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
		
	}
	
	 
	/// <summary>
	/// Hides every label whenever the object is enabled, so only labels that Update turns on again
	/// become visible.
	/// </summary>
	void OnEnable()
	{
		for (int i=0;i<Obj_Font.Length;i++)
		{
			Obj_Font[i].GetComponent<UILabel>().enabled = false;
		}
	}
	
	public void F_SetNum(int _Num)
	{
		 FirstNum = _Num;;
	}
	
	void Update () 
	{
		
		if (script_DelegateMgr.F_Get_IsAdd_ExpNum() != -1)//应该得到的经验是！=-1
		{
			FontTmp++;
			// FontTmp starts at -1, so the first number uses label 0 and later ones cycle 0, 1, 2,
			// 0. This needs at least three entries in Obj_Font.
			if (FontTmp > 2) FontTmp = 0;
			
			Obj_Font[FontTmp].GetComponent<UILabel>().enabled = true;
			
			float useFExpAddper = 0;
			useFExpAddper = script_DBManager.m_PlayerDB.F_getFExpAddper();
			
			// The cast to int truncates. For example, an amount of 10 with a bonus of 0.5 gives 2
			// * 10 * 1.5 = 30.
			int tmpNum = (int)(2 * script_DelegateMgr.F_Get_IsAdd_ExpNum() * (1+useFExpAddper) );
			
			n_ShowNum = tmpNum;
			script_DBManager.m_PlayerDB.F_ChangePlayerExp(tmpNum);
			
			Obj_Font[FontTmp].GetComponent<UILabel>().text = "+ " + n_ShowNum.ToString();
			Obj_Font[FontTmp].SetActiveRecursively(true);
			
			Obj_Font[FontTmp].GetComponent<FontMove>().F_AnimPlay(true);
			
			
			// Clearing the pending amount here stops the same experience from being credited again
			// on the next frame.
			script_DelegateMgr.F_ReSetIsAdd_ExpNum();
		}else if(FirstNum != -1)
		{
			FontTmp++;
			if (FontTmp > 2) FontTmp = 0;
			
			Obj_Font[FontTmp].GetComponent<UILabel>().enabled = true;
			
			float useFExpAddper = 0;
			// The bonus is fixed at 0, so a queued 5 shows as "+ 10".
			int tmpNum = (int)(2 * FirstNum * (1+useFExpAddper) );
			n_ShowNum = tmpNum;
			
			Obj_Font[FontTmp].GetComponent<UILabel>().text = "+ " + n_ShowNum.ToString();
			Obj_Font[FontTmp].SetActiveRecursively(true);
			
			Obj_Font[FontTmp].GetComponent<FontMove>().F_AnimPlay(true);
			
			FirstNum = -1;
		}
		
	}
	
}
