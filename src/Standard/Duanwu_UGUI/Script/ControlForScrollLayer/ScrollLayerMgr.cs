/*
 * Builds a horizontal row of fabao buttons, one per configured fabao, with ids counting up from
 * 79501. Left and right steps move the selection and scroll a clipped panel. Start finds the
 * DBManager, creates the button delegate and builds the row. InitPanel clicks the first button and
 * asks the fighting DB for fabao types, passing CallBack_FabaoType. That callback only raises a
 * flag, and the next Update applies the types to every button. n_TopBarIndex holds the current
 * selection, set either by a button's delegate or by the arrow steps.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollLayerMgr : MonoBehaviour
{
	public GameObject FaBaoItem;
	/// <summary>
	/// Maps fabao id (79501 + i) to its button object.
	/// </summary>
	public Dictionary<int,GameObject> m_Dictionary;
	public UILabel FaBaoName;
    public GameObject n_FatherPanel;
    private CustomDelegate.ReturnCellIndex n_ButtonDelegate;

    /// <summary>
    /// Maps creation order to each button's script; arrow steps index into it with n_TopBarIndex.
    /// </summary>
    private Dictionary<int, DuobaoScrollBtn> n_TopBarItemDic = new Dictionary<int, DuobaoScrollBtn>();
    /// <summary>
    /// The button spacing and the scroll step per item, matching the 130 used for button positions.
    /// </summary>
    private float n_Speed = 130f;

    public static int N_ClickIndex = 0;  

    private CustomDelegate.AppDelegate n_FabaoType_Delegate;
    private bool b_CallBack_FabaoType = false;

    private int n_TopBarIndex = 0;
    private int n_TopBarItemCount = 0;
    public GameObject n_ScrollPanel;
    public UIPanel n_ScrollPanelScript;

	private GameObject m_DBManager;
    public GameObject m_DuoBaoView;

	void Start() { 
        // Must run before InitPanel, which clears m_Dictionary and reads the DBManager found here.
        Find_DBManager();

        n_ButtonDelegate = new CustomDelegate.ReturnCellIndex(F_SetButtonDelegate);

		int Count = 0;
		Count = m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_ShatterConfigDB.F_FabaoCount();
		InitPanel(Count);
        
        if (n_FabaoType_Delegate == null)
        { 
            n_FabaoType_Delegate = new CustomDelegate.AppDelegate(CallBack_FabaoType);
        }
	}

    /// <summary>
    /// Each button reports its creation index here, so later arrow steps continue from the clicked
    /// button.
    /// </summary>
    private void F_SetButtonDelegate(int nIndex = 0)
    {
        n_TopBarIndex = nIndex;

    }

    private void Update() {
        // The flag defers the type update from the DB callback to this Update, and clearing it
        // first means one update per callback.
        if (b_CallBack_FabaoType) {
            b_CallBack_FabaoType = false;

            foreach(KeyValuePair<int,GameObject> kv in m_Dictionary)
            {
                DuobaoScrollBtn.Pic_Show_Type Show_Type = DuobaoScrollBtn.Pic_Show_Type.none;

                Show_Type = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getFaBaoTypeByFaBaoId(kv.Key);

                kv.Value.gameObject.GetComponent<DuobaoScrollBtn>().F_SetPic_Show_Type(Show_Type);

            }

        }
    }

    private void CallBack_FabaoType()
    {
        b_CallBack_FabaoType = true;
    }

	private void InitPanel(int nItemCount)
	{
        m_Dictionary.Clear();

        n_TopBarItemCount = nItemCount;

		for(int i = 0;i < nItemCount; i ++)
		{
            GameObject Go = Instantiate(FaBaoItem) as GameObject;
			// For i = 2 the name is "FaBao_Btn_79503".
			Go.name = "FaBao_Btn_" + (79501 + i).ToString("");
            Go.transform.parent = n_FatherPanel.transform;
			Go.transform.localScale = Vector3.one;

			// Buttons sit 130 apart starting at x = -190: i = 0 gives -190 and i = 3 gives 200.
			Go.transform.localPosition = new Vector3( - 190 + 130 * i , 0f , - 2f);
			
			string weapon_pic = m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(79501 + i).pic;

            m_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(Go.GetComponentInChildren<UISlicedSprite>().gameObject, weapon_pic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite);

			int Count = m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_ShatterConfigDB.F_getFaBaoNeedShatterCount(79501 + i);
			Go.GetComponent<DuobaoScrollBtn>().F_setFaBaoNeedShatterCount(Count);
            

			int IdStart = m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_ShatterConfigDB.F_getShatterIdStart(79501 + i);
			Go.GetComponent<DuobaoScrollBtn>().F_setShatterIdStart(IdStart);
            Go.GetComponent<DuobaoScrollBtn>().F_setFaBaoId(79501 + i);

            Go.GetComponent<DuobaoScrollBtn>().F_SetDelegateAndIndex(n_ButtonDelegate, i);
            // The key is the dictionary's size before the add, so the first button added to an
            // empty dictionary gets key 0.
            n_TopBarItemDic.Add(n_TopBarItemDic.Count, Go.GetComponent<DuobaoScrollBtn>());

            /////add ID//////////
            if (!m_Dictionary.ContainsKey(79501 + i))
            {
                m_Dictionary.Add(79501 + i, Go);
            }
		}
        n_TopBarItemDic[0].OnClick();//打开时如同点击第一个法宝：向服务端取它的碎片

        if (n_FabaoType_Delegate == null)
        {
            n_FabaoType_Delegate = new CustomDelegate.AppDelegate(CallBack_FabaoType);
        }
        // Requests fabao types; the answer comes back through CallBack_FabaoType and is applied in
        // Update.
        m_DBManager.GetComponent<DBManager>().m_FightingDB.F_Sent_UpdateBaoWuType(n_FabaoType_Delegate);
	}

    public void F_OpenLayer(int nShatterCount,int nShatterIdStart)
    {
        m_DuoBaoView.GetComponent<DuoBaoView>().F_BasicUIMgr_OpenLayer(nShatterCount, nShatterIdStart);
    }

	private void Find_DBManager()
	{
		
		if(m_DBManager == null)
		{
			m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
		}
		
		if(m_Dictionary == null)
		{
			m_Dictionary = new Dictionary<int, GameObject>();
		}
	}

	public void F_setAllBlackBg(bool b_Enable)
	{
		if(null != m_Dictionary)
		{
			foreach(KeyValuePair<int,GameObject> kv in m_Dictionary)
			{
				kv.Value.GetComponent<DuobaoScrollBtn>().F_setBlack_Bg_Enable(true);
			}
		}
	}

	public void F_setFaBaoName(int nFaBaoId)
	{
		// The label text is the string the DBManager holds for this fabao id.
		FaBaoName.text = m_DBManager.GetComponent<DBManager>().F_GetStrById(nFaBaoId);
	}

    public Dictionary<int, DuobaoScrollBtn> TopBarItemDic
    {

           get { return n_TopBarItemDic; }
           set { n_TopBarItemDic = value; }
    }

    /// <summary>
    /// Left moves the selection down by one and clicks it. If the selected item would lie left of
    /// the visible area, the panel shifts so that item becomes the first visible one. The clip
    /// range moves by the opposite amount so the visible window stays put on screen.
    /// </summary>
    public void F_SetTopBarIndex(ScrollBtn.LeftOrRight nType)
    {
        if (nType == ScrollBtn.LeftOrRight.left)
        {
            if (n_TopBarIndex > 0)
            {
                n_TopBarIndex--;

                n_TopBarItemDic[n_TopBarIndex].OnClick();

                Debug.Log("QQ = " + n_TopBarIndex * (-n_Speed) + " YY = " + n_ScrollPanel.transform.localPosition.x);

                // Trace: moving to index 2 with the panel at x = -390 gives -390 + 260 = -130 <
                // 130, so the panel moves to -260 and the clip x to 260. With the panel at 0 it
                // gives 260 and nothing scrolls.
                if (n_ScrollPanel.transform.localPosition.x - n_TopBarIndex * (-n_Speed) < n_Speed)
                {
                    n_ScrollPanel.transform.localPosition = new Vector3(n_TopBarIndex * (-n_Speed), n_ScrollPanel.transform.localPosition.y, n_ScrollPanel.transform.localPosition.z);

                    n_ScrollPanelScript.clipRange = new Vector4(n_TopBarIndex * n_Speed, n_ScrollPanelScript.clipRange.y, n_ScrollPanelScript.clipRange.z, n_ScrollPanelScript.clipRange.w);
                }
            }
        }
        else
        {
            // Right moves the selection up by one and clicks it. It scrolls when needed so the
            // selected item becomes the fourth visible slot, index - 3.
            if (n_TopBarIndex < n_TopBarItemCount - 1)
            {
                n_TopBarIndex++;

                n_TopBarItemDic[n_TopBarIndex].OnClick();

                // Trace: index 4 with the panel at 0 gives -130 - 0 < 130, so the panel moves to
                // -130 and the clip x to 130. Index 1 gives 260, so nothing scrolls.
                if ((n_TopBarIndex - 3) * (-n_Speed) - n_ScrollPanel.transform.localPosition.x < n_Speed)
                {
                    n_ScrollPanel.transform.localPosition = new Vector3((n_TopBarIndex - 3) * (-n_Speed), n_ScrollPanel.transform.localPosition.y, n_ScrollPanel.transform.localPosition.z);

                    n_ScrollPanelScript.clipRange = new Vector4((n_TopBarIndex - 3) * n_Speed, n_ScrollPanelScript.clipRange.y, n_ScrollPanelScript.clipRange.z, n_ScrollPanelScript.clipRange.w);
                }
            }
        }
    }

    /// <summary>
    /// Uses the same bounds as F_SetTopBarIndex, so it reports whether a step in that direction
    /// would do anything.
    /// </summary>
    public bool F_CheckTopBarMoveStatus(ScrollBtn.LeftOrRight nType)
    {
        bool Flag = false;

        if (nType == ScrollBtn.LeftOrRight.left)
        {
            if (n_TopBarIndex > 0)
            {
                Flag = true;
            }
        }
        else
        {
            if (n_TopBarIndex < n_TopBarItemCount - 1)
            {
                Flag = true;
            }
        }

        return Flag;
    }

    public void F_Show_UpdateBaoWuType()
    {
        // Re-requests the fabao types with the delegate created in Start. The buttons refresh on
        // the Update after the callback fires.
        m_DBManager.GetComponent<DBManager>().m_FightingDB.F_Sent_UpdateBaoWuType(n_FabaoType_Delegate);
    }

}
