/*
 * Keeps the ranking-board tab buttons in step with the board type held in TopDB. On Start it reads
 * the stored type and forces a fetch for it. Each click handler passes its own type to
 * sendTypeToTopDB, which acts only when that type differs from the stored one. Acting means asking
 * TopDB for that board, storing the new type, then repainting the five tab sprites so that only
 * the chosen tab shows its alternate sprite. The DBManager reference is looked up lazily by tag
 * and shared by every path.
 */
using UnityEngine;

public class TopTitleListMgr : IAlertBase {

    public UISprite ScoreBtn;
    public UISprite FireBtn;
    public UISprite LvBtn;
    public UISprite AtkBtn;
    public UISprite DefBtn;

    DBManager script_DBManager;

    /// <summary>
    /// Always accepts the alert; the parameter is not read here.
    /// </summary>
    public override bool F_ShowAlert(string par)
    {
        return true;
    }

    // Use this for initialization
    void Start () {

        FindDB();
        TopDB.EM_TopType m_EM_TopType = script_DBManager.m_TopDB.F_get_m_EM_TopType();
        // b_init is true so the request and the button repaint happen even though the requested
        // type equals the stored one.
        sendTypeToTopDB(m_EM_TopType, true);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 点击积分排行榜按钮
    /// </summary>
    public void F_ClickScoreBtn()
    {
        sendTypeToTopDB(TopDB.EM_TopType.typeScore);
    }

    /// <summary>
    /// 点击银币排行榜按钮
    /// </summary>
    public void F_ClickFireBtn()
    {
        sendTypeToTopDB(TopDB.EM_TopType.typeFire);
    }

    /// <summary>
    /// 点击等级排行榜按钮
    /// </summary>
    public void F_ClickLvBtn()
    {
        sendTypeToTopDB(TopDB.EM_TopType.typeLv);
    }

    /// <summary>
    /// 点击攻击排行榜按钮
    /// </summary>
    public void F_ClickAtkBtn()
    {
        sendTypeToTopDB(TopDB.EM_TopType.typeAtk);
    }

    /// <summary>
    /// 点击防御排行榜按钮
    /// </summary>
    public void F_ClickDefBtn()
    {
        sendTypeToTopDB(TopDB.EM_TopType.typeDef);
    }
    /// <summary>
    /// 发送期望得到的排行榜枚举类型
    /// </summary>
    /// <param name="n_EM_TopType">排行榜类型</param>
    void sendTypeToTopDB(TopDB.EM_TopType n_EM_TopType, bool b_init = false)
    {
        FindDB();
        TopDB.EM_TopType tmpType = script_DBManager.m_TopDB.F_get_m_EM_TopType();

        // Clicking the tab that is already selected does nothing, so no duplicate request is sent;
        // for example, a stored typeLv followed by F_ClickLvBtn skips this block.
        if (tmpType != n_EM_TopType || b_init)
        {
			script_DBManager.m_TopDB.SendMsg_ForGetTop (n_EM_TopType);
            // The type is stored right after the request is sent, so any later reader of
            // F_get_m_EM_TopType already sees the new board.
            script_DBManager.m_TopDB.F_set_m_EM_TopType(n_EM_TopType);
            setListBtnType(n_EM_TopType);
        }
    }

    /// <summary>
    /// 设置排行榜按钮显示，调用此方法会改变按钮贴图，调整触发位置
    /// </summary>
    /// <param name="n_EM_TopType">排行榜类型</param>
    private void setListBtnType(TopDB.EM_TopType n_EM_TopType)
    {
        // Every tab is first reset to its default sprite, so at most one tab keeps the alternate
        // sprite set below; MakePixelPerfect resizes each widget to its new sprite.
        LvBtn.spriteName = "dengji";
        LvBtn.MakePixelPerfect();
        AtkBtn.spriteName = "gongji";
        AtkBtn.MakePixelPerfect();
        DefBtn.spriteName = "FangYu";
        DefBtn.MakePixelPerfect();
        ScoreBtn.spriteName = "ScoreBtnUp";
        ScoreBtn.MakePixelPerfect();
        FireBtn.spriteName = "FireBtnUp";
        FireBtn.MakePixelPerfect();

        if (n_EM_TopType == TopDB.EM_TopType.typeLv)
        {
            LvBtn.spriteName = "dengji2";
            LvBtn.MakePixelPerfect();
        }
        else if (n_EM_TopType == TopDB.EM_TopType.typeAtk)
        {
            AtkBtn.spriteName = "gongji2";
            AtkBtn.MakePixelPerfect();
        }
        else if (n_EM_TopType == TopDB.EM_TopType.typeDef)
        {
            DefBtn.spriteName = "FangYu2";
            DefBtn.MakePixelPerfect();
        }
        else if (n_EM_TopType == TopDB.EM_TopType.typeScore)
        {
            ScoreBtn.spriteName = "ScoreBtnDown";
            ScoreBtn.MakePixelPerfect();
            
        }
        else if (n_EM_TopType == TopDB.EM_TopType.typeFire)
        {
            FireBtn.spriteName = "FireBtnDown";
            FireBtn.MakePixelPerfect();

        }
    }
    void FindDB()
    {
        // 获取数据库的引用
        if (script_DBManager == null)
        {
            // Throws if no object carries the DBManager tag or if that object has no DBManager
            // component.
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
    }
}
