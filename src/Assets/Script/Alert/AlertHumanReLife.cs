/*
 * Shows a character rebirth popup. F_SetShowInfo reads the new card, a title and the old card by
 * ID from the tagged DBManager, then fills the three labels and the head icon. Start must run
 * first, because both click handlers report their result through the AlertMgr on the object found
 * there.
 */
using UnityEngine;
/// <summary>
/// 写名：Alert-人物转生
/// 功能：人物转生
/// </summary>
public class AlertHumanReLife : MonoBehaviour {

	public GameObject img_head;
	
	public GameObject Lab_title;
	
	public GameObject Lab_oldName;
	
	public GameObject Lab_newName;
	
    GameObject m_dbMgr;             // 数据库管理器
	GameObject m_eventMgr;          // 消息管理器
	
	string m_strTitle;              //标题
	
	string m_OldName;               //原名称
	
	string m_NewName;               //新名称
	
	long m_baseId;                  //本体ID
	
	GeneralConfigDB.generalBase m_human;
	
    /// <summary>
    /// 开始执行（初期化处理）
    /// </summary>
    void Start() {
        // 消息管理器
        m_eventMgr = GameObject.FindGameObjectWithTag("EventManager");
    }
	

	
	/// <summary>
	/// 显示信息
	/// </summary>
	public void F_SetShowInfo(string Parameter) {
		//本体ID,标题ID,原本体ID
		string[] paras = Parameter.Split(',');
		
		// Parameter holds three comma-separated numbers in order: new base ID, title string ID,
		// old base ID, for example "1001,5,1000". Fewer parts or non-numeric text throws.
		m_baseId = long.Parse(paras[0]);
		int titleId = int.Parse(paras[1]);
		long oldHumanBaseId = long.Parse(paras[2]);
		
		// 数据库管理器
        m_dbMgr = GameObject.FindGameObjectWithTag("DBManager");
		
		m_human = m_dbMgr.GetComponent<DBManager>().m_CardDB.F_GetCardDetailDataForID(m_baseId).baseInfo;
		GeneralConfigDB.generalBase oldHuman = m_dbMgr.GetComponent<DBManager>().m_CardDB.F_GetCardDetailDataForID(oldHumanBaseId).baseInfo;
		
		// When the new card has no base info, the title and names keep their previous values, and
		// ShowHeadImg also returns early.
		if(m_human!=null){
			m_strTitle = m_dbMgr.GetComponent<DBManager>().F_GetStrById(titleId);
			
			m_OldName = m_dbMgr.GetComponent<DBManager>().F_GetStrById(oldHuman.name);
			
			m_NewName = m_dbMgr.GetComponent<DBManager>().F_GetStrById(m_human.name);
		}
		showLabInfo();
		
		ShowHeadImg();
	}
	/// <summary>
	/// 显示文字区域内容 
	/// </summary>
	void showLabInfo(){
		
		Lab_title.GetComponent<UILabel>().text = m_strTitle;
		
		Lab_oldName.GetComponent<UILabel>().text = m_OldName;
		
		Lab_newName.GetComponent<UILabel>().text = m_NewName;
		
	}
	
	/// <summary>
	/// 显示头像
	/// </summary>
	private void ShowHeadImg() {
		if(m_human==null) return;
		m_dbMgr.GetComponent<AtlasManager>().F_ChangeCardAtlas(img_head,
            m_human.pic,
            AtlasManager.ImageType.Icon,
            AtlasManager.SpriteType.FilledSprite,
            false,false);
	}
	
	/// <summary>
	/// 关闭
	/// </summary>
	void OnClick_close(){
        m_eventMgr.GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel, string.Empty);
	}
	/// <summary>
	/// 确定
	/// </summary>
	void OnClick_ok(){
        // Cancel and OK both pass an empty string as the result value, so only the enum tells them
        // apart.
        m_eventMgr.GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
	}
}
