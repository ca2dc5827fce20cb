/*
 * Drives the gallery's category chooser panel. It shows owned-versus-total counts for the human,
 * equipment and skill galleries and opens the list view for the clicked category. It listens for
 * TuJianChange events and redraws the counts each time one arrives. m_DBMgr is inherited, not
 * declared here.
 */
using UnityEngine;

public class TuJianchoseMgr : EventHandler {
    public UILabel humNum;
    public UILabel equNum;
    public UILabel skillNum;
    public UILabel title;
    public UIFilledSprite GameShotImg;
    public TuJianView ViewMgr;

    private TuJianView.EM_TuJianStyle m_selectStyle;

	// Use this for initialization
	void Start () {
        // Registration comes first so that later TuJianChange events redraw the labels.
        RegisterEventHandle(EM_GAMEEVENT.TuJianChange);
        ShowLabInfo();
        
        // The labels are filled from the current counts before F_GetHasInfo is called.
        m_DBMgr.m_GalleryDB.F_GetHasInfo();
        
	}

    private void ShowLabInfo()
    {
        title.text = m_DBMgr.F_GetStrById(58);
        // Each label reads owned/total; owning 3 of 20 humans shows "3/20".
        humNum.text = m_DBMgr.m_GalleryDB.m_hasHuman + "/" + m_DBMgr.m_GalleryDB.m_allHuman;
        equNum.text = m_DBMgr.m_GalleryDB.m_hasEqu + "/" + m_DBMgr.m_GalleryDB.m_allEqu;
        skillNum.text = m_DBMgr.m_GalleryDB.m_hasSkill + "/" + m_DBMgr.m_GalleryDB.m_allSkill;
    }

    public override void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        if (EventId == EM_GAMEEVENT.TuJianChange)
        {
            ShowLabInfo();
        }
    }
	private void OnClickClose()
    {
        m_DBMgr.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.XianFu, false);
    }
    private void OnClickHuman()
    {
        m_selectStyle = TuJianView.EM_TuJianStyle.human;
        checkFastChange();

    }
    private void OnClickEqu()
    {
        m_selectStyle = TuJianView.EM_TuJianStyle.equ;
        checkFastChange();
        
    }
    private void OnClickSkill()
    {
        m_selectStyle = TuJianView.EM_TuJianStyle.skill;
        checkFastChange();
        
    }

    /// <summary>
    /// All three category buttons route through here, which opens the list view for the style just
    /// stored.
    /// </summary>
    private void checkFastChange()
    {
        ViewMgr.F_ShowTuJian(true, m_selectStyle);

    }
}
