/*
 * Replaces the home background atlas according to the background items the player has in the shop
 * data. On Start it resolves DBManager, the shop config and the player's shop data. It then walks
 * every background-category config entry and, for each one present in the player's item data with
 * use status set and type 1, applies the matching atlas through F_ChangGame_Bg. If several entries
 * qualify, the last one in config order wins.
 */
using UnityEngine;

/// <summary>
/// 通关、boss等背影层替换
/// </summary>
public class Home_BgLayer_Mgr : MonoBehaviour
{
	/// <summary>
	/// Values start at 1 because a shop item's base ID is cast straight to this type; base ID 3
	/// selects xue2jing3.
	/// </summary>
	public enum BgType{xian1jing4=1,
	yao1guai4=2,
	xue2jing3=3,
	hai2di3=4,
	}
	
	
	public GameObject Game_Bg;
	public UIAtlas Bg_Xian;
	public UIAtlas Bg_Yao;
	public UIAtlas Bg_Xue;
	public UIAtlas Bg_Hai;
	
	private ShopConfigDB				n_ShopCongifDB;//购买事件数据
	private ShopDB 						n_ShopDB ; //商城数据DB
	private DBManager 					n_DBManager ;							//DBManager对象
	
	// Use this for initialization
	void Start ()
	{
		if(n_DBManager == null)
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		if(n_ShopCongifDB == null)
			n_ShopCongifDB = n_DBManager.m_ConfigDB.m_ShopConfig;
		if(n_ShopDB == null)
			n_ShopDB = n_DBManager.m_ShopDB;
		
		if(n_ShopCongifDB != null && n_ShopDB != null)
		{
			for (int i = 0; i < n_ShopCongifDB.F_GetDataCount(ShopConfigDB.SaleType.IndividualItem_BG); i++)
			{
				
				ShopConfigDB.ShopData n_ShopData = n_ShopCongifDB.F_GetDatabyIndex(i,ShopConfigDB.SaleType.IndividualItem_BG);//购买事件数据
				// The player's items are keyed by the config entry's name ID converted to a
				// string.
				if(n_ShopDB.F_GetIndiviDualData().ContainsKey(n_ShopData.m_ShopItemNameID.ToString()))
				{
					ShopDB.IndiviData _IndiviData = n_ShopDB.F_GetIndiviDualData()[n_ShopData.m_ShopItemNameID.ToString()];
					//是否使用中
						if(_IndiviData.n_UseStatus && _IndiviData.n_IndiviType ==1)
						{
							F_ChangGame_Bg((BgType)n_ShopData.m_ShopItemBaseID);
						}
				}
			}
		}
			
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// 变换背影图
	/// </summary>
	/// <param name='em_bgType'>
	/// Em_bg type.
	/// </param>
	public void F_ChangGame_Bg(BgType em_bgType = BgType.xian1jing4)
	{
		// Sets the atlas on Game_Bg's UIFilledSprite; any value outside 1 to 4 reaches default,
		// logs an error and leaves the atlas as it was.
		switch(em_bgType)
		{
		case BgType.xian1jing4:
			Game_Bg.GetComponent<UIFilledSprite>().atlas = Bg_Xian;
			break;
		
		case BgType.yao1guai4:
			Game_Bg.GetComponent<UIFilledSprite>().atlas = Bg_Yao;
			break;
		 
		case BgType.xue2jing3:
			Game_Bg.GetComponent<UIFilledSprite>().atlas = Bg_Xue;
			break;
		
		case BgType.hai2di3:
			Game_Bg.GetComponent<UIFilledSprite>().atlas = Bg_Hai;
			break;
		
		default:
		Debug.LogError(0);
			break;
		}
	}
}
