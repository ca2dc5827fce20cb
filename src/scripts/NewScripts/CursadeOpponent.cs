/*
 * Shows one crusade opponent slot, indexed by n_seatNum, filling nickname, attack range, level and
 * card icon from the FightingDB entry for that seat. Update polls DelegateMgr each frame and runs
 * F_OpponentInit whenever it reports an asynchronous wait for this seat. When the seat has data,
 * the widgets, colliders and object are switched on and filled. Otherwise all of them are switched
 * off and the GameObject is deactivated, which also stops Update.
 */
using UnityEngine;

public class CursadeOpponent : MonoBehaviour {

	// Labels
	public GameObject NickName;
	public GameObject Atk;
	public GameObject level;

	public GameObject cardId;
	public GameObject LV_Pic;
	public GameObject DaoZi_Pic;
	public int n_seatNum;

	private GameObject m_DBManager;
	private DBManager script_DBManager;

	private DelegateMgr m_DelegateMgr;
	private AtlasManager script_AtlasManager;
	
	private UILabel UILabel_NickName;
	private UILabel UILabel_Atk;
	private UILabel UILabel_level;

	private UIFilledSprite UIFilledSprite_LV_Pic;
	private UIFilledSprite UIFilledSprite_DaoZi_Pic;

	private string str_OpponentAtkMin = string.Empty;
	private string str_OpponentAtkMax = string.Empty;

	public UILabel _NickName
	{
		get { return UILabel_NickName; }
		set { UILabel_NickName = value; }
	}
	
	public UILabel _Atk
	{
		get { return UILabel_Atk; }
		set { UILabel_Atk = value; }
	}

	public UILabel _level
	{
		get { return UILabel_level; }
		set { UILabel_level = value; }
	}
	
	// Use this for initialization
	void Start () {
		Find_m_DBManager();
	}

	void OnEnable()
	{
		Debug.LogWarning("OnEnable ! = " + n_seatNum );
	}

	// Update is called once per frame
	void Update () 
	{
		// m_DelegateMgr is found in Start through Find_m_DBManager, so Update relies on Start
		// having run first, as Unity does for an enabled component.
		if (m_DelegateMgr.F_Get_IsAsyncWait_TaoFa2( n_seatNum ) == true)
		{
			F_OpponentInit();
		}
	}

	void OnDestroy()
	{

	}

	public void F_OpponentInit()
	{
		Find_m_DBManager();
		// The seat's entry is fetched again for each field below; a null entry sends control to
		// the hide branch.
		if ( script_DBManager.m_FightingDB.F_getCrusadeArr( n_seatNum ) != null )
		{

			cardId.SetActive(true);
			// Activating the object before the loops matters because GetComponentsInChildren
			// without includeInactive skips inactive objects.
			gameObject.SetActive( true );

			UIWidget[] ObjWidget = GetComponentsInChildren<UIWidget>();
			for ( int i = 0; i < ObjWidget.Length; i++ )
			{
				ObjWidget[i].enabled = true;
			}

			BoxCollider[] ObjBoxCollider = GetComponentsInChildren<BoxCollider>();
			for ( int i = 0; i < ObjBoxCollider.Length; i++ )
			{
				ObjBoxCollider[i].enabled = true;
			}

			UILabel_NickName.enabled = true;
			UILabel_Atk.enabled = true;
			UILabel_level.enabled = true;

			// The two sprites are toggled only when both were found, since Find_m_DBManager leaves
			// a reference null when its picture object is unset.
			if ( UIFilledSprite_LV_Pic != null && UIFilledSprite_DaoZi_Pic != null)
			{
				UIFilledSprite_LV_Pic.enabled = true;
				UIFilledSprite_DaoZi_Pic.enabled = true;
			}

			UILabel_NickName.text = script_DBManager.m_FightingDB.F_getCrusadeArr( n_seatNum ).str_NickName;
			str_OpponentAtkMin = script_DBManager.m_FightingDB.F_getCrusadeArr( n_seatNum ).n_atkMin.ToString();
			str_OpponentAtkMax = script_DBManager.m_FightingDB.F_getCrusadeArr( n_seatNum ).n_atkMax.ToString();
			// Attack is shown as a range; for example, min 120 and max 180 give "120 - 180".
			UILabel_Atk.text = str_OpponentAtkMin + " - " + str_OpponentAtkMax;
			UILabel_level.text = script_DBManager.m_FightingDB.F_getCrusadeArr( n_seatNum ).n_lv.ToString();

			// The picture name comes from the general config entry for the opponent's card id, and
			// AtlasManager then applies it to cardId as an icon.
			string Pic = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(script_DBManager.m_FightingDB.F_getCrusadeArr(n_seatNum).n_Cid).pic;
			script_AtlasManager.F_ChangeCardAtlas(cardId, Pic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
		}
		else
		{
			Debug.LogWarning("Can not get OpponentInit data! = " + n_seatNum );

			UIWidget[] ObjWidget = GetComponentsInChildren<UIWidget>();
			for ( int i = 0; i < ObjWidget.Length; i++ )
			{
				ObjWidget[i].enabled = false;
			}
			
			BoxCollider[] ObjBoxCollider = GetComponentsInChildren<BoxCollider>();
			for ( int i = 0; i < ObjBoxCollider.Length; i++ )
			{
				ObjBoxCollider[i].enabled = false;
			}

			UILabel_NickName.enabled = false;
			UILabel_Atk.enabled = false;
			UILabel_level.enabled = false;

			// cardId is hidden only after the widget loop, which ran while its widgets were still
			// active and so disabled them too.
			cardId.SetActive(false);

			if ( UIFilledSprite_LV_Pic != null && UIFilledSprite_DaoZi_Pic != null)
			{
				UIFilledSprite_LV_Pic.enabled = false;
				UIFilledSprite_DaoZi_Pic.enabled = false;
			}
			gameObject.SetActive( false );
		}
	}

	private void Find_m_DBManager()
	{
		if( m_DBManager == null )
		{
			m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
			script_DBManager = m_DBManager.GetComponent<DBManager>();
			script_AtlasManager = m_DBManager.GetComponent<AtlasManager>();
		}

		// Label and sprite references are fetched again on every call, while the DBManager,
		// AtlasManager and DelegateMgr lookups happen only while they are still null.
		UILabel_NickName = NickName.GetComponent<UILabel>();
		UILabel_Atk = Atk.GetComponent<UILabel>();
		UILabel_level = level.GetComponent<UILabel>();
		if ( LV_Pic != null )
		{
			UIFilledSprite_LV_Pic = LV_Pic.GetComponent<UIFilledSprite>();
		}
		if ( DaoZi_Pic != null )
		{
			UIFilledSprite_DaoZi_Pic = DaoZi_Pic.GetComponent<UIFilledSprite>();
		}

		if( m_DelegateMgr == null )
		{
			m_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent< DelegateMgr >(); 
		}
	}


}
