/*
 * Shows floating "+N" silver numbers using three rotating labels animated by FontMove. Update
 * checks two pending sources from DelegateMgr, each marked by a value other than -1. Kill silver
 * is scaled by 11 and the gold bonus and then credited to PlayerDB. Gold-tree silver is shown
 * exactly as given and is not credited here. Both can fire in the same frame, and each one takes
 * the next label. An amount queued through F_SetNum is shown at 11× with no bonus and no credit.
 */
using UnityEngine;

//杀掉怪物显示加的银币
public class Add_GoldNum: MonoBehaviour {
		
	private int n_ShowNum = 0;
	
	private DBManager script_DBManager;
	
	private DelegateMgr script_DelegateMgr;
	
	public GameObject[] Obj_Font;//应该显示3个Effect_FontAniText
	
	
	
	
	private int FontTmp = -1;
	
	private int FirstNum = - 1;
	
	void Start () 
	{
		this.FindDB();
		script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		script_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
		
	}
	
	 
	void OnEnable()
	{
		for (int i=0;i<Obj_Font.Length;i++)
		{
			Obj_Font[i].GetComponent<UILabel>().enabled = false;
		}
	}
	
	void Update () 
	{
		
		if (script_DelegateMgr.F_Get_IsAdd_GoldNum() != -1)
		{
			
			FontTmp++;
			// FontTmp starts at -1, so the labels cycle 0, 1, 2, 0. Obj_Font needs at least three
			// entries.
			if (FontTmp > 2) FontTmp = 0;
			
			Obj_Font[FontTmp].GetComponent<UILabel>().enabled = true;
			
			float useFGoldAddper = 0;
			useFGoldAddper = script_DBManager.m_PlayerDB.F_getFGoldAddper();
			
			// For example, a pending 4 with no bonus gives 11 * 4 * 1 = 44. The cast truncates any
			// fraction.
			int tmpNum =  (int)( 11 * script_DelegateMgr.F_Get_IsAdd_GoldNum() * (1+useFGoldAddper));
			
			n_ShowNum = tmpNum;
			script_DBManager.m_PlayerDB.F_ChangePlayerGold(tmpNum);
			
			
			Obj_Font[FontTmp].GetComponent<UILabel>().text = "+ " + n_ShowNum.ToString();
			Obj_Font[FontTmp].SetActiveRecursively(true);
			
			Obj_Font[FontTmp].GetComponent<FontMove>().F_AnimPlay(true);
			
			
			// Resetting the pending value stops the same silver from being credited again on the
			// next frame.
			script_DelegateMgr.F_ReSetIsAdd_GoldNum();
		}
		
		if (script_DelegateMgr.F_Get_IsAdd_GoldNum_ByGoldTree() != -1)
		{
			
			FontTmp++;
			if (FontTmp > 2) FontTmp = 0;
			
			Obj_Font[FontTmp].GetComponent<UILabel>().enabled = true;
			
			
			// Gold-tree silver is displayed unscaled. No call to F_ChangePlayerGold follows.
			int tmpNum = script_DelegateMgr.F_Get_IsAdd_GoldNum_ByGoldTree();
			
			n_ShowNum = tmpNum;
			
			
			Obj_Font[FontTmp].GetComponent<UILabel>().text = "+ " + n_ShowNum.ToString();
			Obj_Font[FontTmp].SetActiveRecursively(true);
			
			Obj_Font[FontTmp].GetComponent<FontMove>().F_AnimPlay(true);
			
			script_DelegateMgr.F_ReSetIsAdd_GoldNum_ByGoldTree();
		}else if(FirstNum != -1)
		{
			FontTmp++;
			if (FontTmp > 2) FontTmp = 0;
			
			Obj_Font[FontTmp].GetComponent<UILabel>().enabled = true;
			
			float useFGoldAddper = 0;
			
			// For example, a queued 3 shows as "+ 33".
			int tmpNum =  (int)( 11 * FirstNum* (1+useFGoldAddper));
			
			
			
			n_ShowNum = tmpNum;
		
			
			
			Obj_Font[FontTmp].GetComponent<UILabel>().text = "+ " + n_ShowNum.ToString();
			Obj_Font[FontTmp].SetActiveRecursively(true);
			
			Obj_Font[FontTmp].GetComponent<FontMove>().F_AnimPlay(true);
			
			FirstNum = -1;
		}
		
	}
	
	public void F_SetNum(int _Num)
	{
		 FirstNum = _Num;
	}
	
	private void FindDB()
	{
		if(script_DBManager == null)
		{
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
	}
}
