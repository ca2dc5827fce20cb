/*
 * Switches a stage screen between four panels (map, point, fight and friend) so that only one is
 * active at a time. Each Show method deactivates the other three before activating its own panel
 * and calling that panel's setup. ChangeLayer is the public entry the panels call to move between
 * them. Update polls DelegateMgr every frame and clears the friend panel's marks whenever it
 * reports the flag.
 */
using UnityEngine;

public class ChuangGuanView : MonoBehaviour {

	public MapPanelMgr MapPanel;
	public PointPanedMgr PointPanel;
	public FightBossMgr FightPanel;
	public SelectFriendMgr FriendPanel;

	protected AtlasManager m_AtlasMgr;
	private DelegateMgr m_DelegateMgr;
	void Start () {
		safeUseDB();
		
		ShowMapLayer();
	}
	
	void Update(){
    // Relies on m_DelegateMgr having been found in Start.
    if(m_DelegateMgr.F_Get_IsClearChuangGuanFriend() == true)
            FriendPanel.F_Clear_gougou();
	}
	
	void ShowMapLayer(){
		FriendPanel.gameObject.SetActiveRecursively(false);
		FightPanel.gameObject.SetActiveRecursively(false);
		PointPanel.gameObject.SetActiveRecursively(false);
		MapPanel.gameObject.SetActiveRecursively(true);
		MapPanel.InitMapBtn();
	}
	
	void ShowPointLayer(){
		FriendPanel.gameObject.SetActiveRecursively(false);
		FightPanel.gameObject.SetActiveRecursively(false);
		MapPanel.gameObject.SetActiveRecursively(false);
		PointPanel.gameObject.SetActiveRecursively(true);
		PointPanel.InitPointLayer();	
	}
	
	void ShowFightLayer(){
		FriendPanel.gameObject.SetActiveRecursively(false);
		MapPanel.gameObject.SetActiveRecursively(false);
		PointPanel.gameObject.SetActiveRecursively(false);
		FightPanel.gameObject.SetActiveRecursively(true);	
		FightPanel.F_ShowFightBoss(true);
	}
	
	void ShowFriendLayer()
	{
		MapPanel.gameObject.SetActiveRecursively(false);
		PointPanel.gameObject.SetActiveRecursively(false);
		FightPanel.gameObject.SetActiveRecursively(false);
		FriendPanel.gameObject.SetActiveRecursively(true);	
		FriendPanel.F_ShowFriendList();
	}
	
	
	
	/// <summary>
	/// Refreshes the lookups and calls OnLevelWasLoaded(1) on the DBManager on every switch, before
	/// the chosen panel is shown. A value outside the four enum members changes nothing else.
	/// </summary>
	public void ChangeLayer(ChuangGuanView.ChuangGuanPanelStyle panelStyle){
		safeUseDB();
		GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().OnLevelWasLoaded(1);
	
		
		if(panelStyle == ChuangGuanView.ChuangGuanPanelStyle.map){
			ShowMapLayer();
		}else if(panelStyle == ChuangGuanView.ChuangGuanPanelStyle.point){
			ShowPointLayer();
		}else if(panelStyle == ChuangGuanView.ChuangGuanPanelStyle.fight){
			ShowFightLayer();
		}else if(panelStyle == ChuangGuanView.ChuangGuanPanelStyle.friend){
			ShowFriendLayer();
		}
	}
	
	void OnClickPointBack(){
		Debug.Log("点击返回按钮");	
		ChangeLayer(ChuangGuanView.ChuangGuanPanelStyle.map);
		}
	
	
	void safeUseDB(){

		// m_AtlasMgr is set only when a DBManager-tagged object exists. Otherwise it stays null
		// and the lookup repeats on the next call.
		if(m_AtlasMgr == null){
		if(GameObject.FindGameObjectWithTag("DBManager") != null){
			m_AtlasMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
			}

		}
		
		if(m_DelegateMgr == null)
		{
		m_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
		}
	}
	
	
	public enum ChuangGuanPanelStyle{
		map = 0,
		point = 1,
		fight = 2,
		friend = 3,
	}
}
