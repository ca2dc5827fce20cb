/*
 * Fills one list entry with a card's name, level, star sprites and icon, read from the bag entry
 * at the 1-based Formation_Index. Is_HasHumanCard picks whether that entry is cast to a
 * HasHumanCard or a HasEquCard, and which config table supplies the picture name. Both branches
 * then share one icon update through AtlasManager.
 */
using UnityEngine;

public class TrueData_ListUI_ListScrollPanel : MonoBehaviour {
	public int Formation_Index=0;
	
	public GameObject Pic;
	public GameObject Name;
	public GameObject LevelValue;
	public GameObject[] StartNum;
	public bool Is_HasHumanCard =true;
	private DBManager n_DBManager;
	private AtlasManager n_AtlasManager;
	private bool b_Delegate = false;
	void Start () {
		FindDB();
	}
	
	public void F_Init()
	{
		FindDB();
	    
		// The index is 1-based. With 3 bag entries, values 1 to 3 map to elements 0 to 2, while 0
		// or 4 destroy this item. The return stops the labels from being filled on it.
		if(Formation_Index > n_DBManager.m_BagDB.F_GetDataArr().Count
			|| Formation_Index <= 0)
		{
	        Destroy(gameObject);
	        return;
		}
		
		string _Pic = string.Empty;
		
		if(Is_HasHumanCard)
		{
		    CardDB.HasHumanCard _Card =(CardDB.HasHumanCard)n_DBManager.m_BagDB.F_GetDataArr()[Formation_Index-1];
		    Name.GetComponent<UILabel>().text = _Card.CardName;
		
			LevelValue.GetComponent<UILabel>().text = _Card.level.ToString();
			
			SetStartNum(_Card.baseInfo.start);
			
			GeneralConfigDB.generalBase _GeneralInfo;
		   
		    _GeneralInfo = n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(_Card.baseInfo.id);
		    _Pic = _GeneralInfo.pic;
		}
		else
		{
		   CardDB.HasEquCard _EquCard =(CardDB.HasEquCard)n_DBManager.m_BagDB.F_GetDataArr()[Formation_Index-1];
		    Name.GetComponent<UILabel>().text = _EquCard.CardName;
		
			LevelValue.GetComponent<UILabel>().text = _EquCard.level.ToString();
			
			SetStartNum(_EquCard.baseInfo.start);
			
			WeaponConfigDB.EquBase _EquInfo;
		  
		    _EquInfo = n_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(_EquCard.baseInfo.id);
		    _Pic = _EquInfo.pic;
		}
		
		    n_AtlasManager.F_ChangeCardAtlas(Pic ,
		     _Pic,AtlasManager.ImageType.Icon,
		     AtlasManager.SpriteType.FilledSprite);
	}
	
	
	
	 /// <summary>
	 /// Hides every sprite first, then shows the first _Count. A _Count of 3 lights StartNum[0] to
	 /// StartNum[2], while a value outside 1 to 5 logs an error and leaves all of them hidden.
	 /// </summary>
	 private void SetStartNum(int _Count)
	 {
	 for(int i=0;i<StartNum.Length;i++)
	 {
	 StartNum[i].GetComponent<UISprite>().enabled=false;
	 }
	 
	 if(_Count<=5 && _Count >= 1)
	 {
	 for(int i=0;i<_Count;i++)
	 {
	 StartNum[i].GetComponent<UISprite>().enabled=true;
	 }
	 }else
	 {
	 Debug.LogError("_____SetStartNum");
	 }
	 }
	 
	/// <summary>
	/// Both managers are taken lazily from the DBManager-tagged object, so F_Init works even if it
	/// runs before Start.
	/// </summary>
	private void FindDB()
	{
		
		if(n_DBManager == null)
		{
		   n_DBManager = 
		       GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		if(n_AtlasManager == null)
		{
		   n_AtlasManager = 
		       GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
		}
	}
}
