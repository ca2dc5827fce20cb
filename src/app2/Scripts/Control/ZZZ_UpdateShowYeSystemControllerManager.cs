/*
 * Every frame, the code reads the beginner-progress flags from the login data and sets the state
 * of each feature slot on the bottom bar. While a feature is locked, it creates a lock overlay
 * from the small or big prefab under that slot's parent and disables the real button. Once the
 * feature is unlocked, it removes or hides the overlay, turns the button back on and, until that
 * feature's follow-up flag is set, shows an unlock effect. The parent, button and sprite arrays
 * are indexed by the same slot numbers: 0 DuoBao, 1 Crusade, 2 Formation, 3 Shop, 6 Bag, 7
 * PowerUp, 8 Arena. The GameObject fields are the only record of what has been spawned, so the
 * null checks are what stop a new copy from being created on every frame.
 */
using UnityEngine;

public class ZZZ_UpdateShowYeSystemControllerManager : MonoBehaviour
{
    //锁定按钮的显示
    public GameObject n_LimitButton_LittlePrefab;
    public GameObject n_LimitButton_BigPrefab;

    //下面的父节点链接组
    public GameObject[] n_UpdateShowYeSystemLimitButtonParentArr;
    /// <summary>
    /// Each lock overlay field stays null until its overlay is created and becomes null again after
    /// DestroyImmediate. That lets Update test it on every frame to decide whether to create an
    /// overlay or remove one.
    /// </summary>
    GameObject n_LimitButton_PowerUp;       //强化按钮
    GameObject n_LimitButton_Crusade;       //讨伐按钮
    GameObject n_LimitButton_DuoBao;        //夺宝按钮
    GameObject n_LimitButton_Formation;     //编队按钮
    GameObject n_LimitButton_Shop;          //商店按钮
    GameObject n_LimitButton_Task;          //任务按钮
    GameObject n_LimitButton_Bag;          //背包按钮
    GameObject n_LimitButton_Challenge;    //挑战按钮
    GameObject n_LimitButton_SelSession;  //进入战斗界面按钮
    GameObject n_LimitButton_SelCard;     //选卡片的按钮
    GameObject n_LimitButton_Arena;     //竞技按钮
    //下面的按钮组
    public GameObject[] n_UpdateShowYeSystemLimitButtonArr;
    //设置下边的图片状态
    public UISprite[] n_UpdateShowYeSystemLimitButtonSpriteArr;

    //设置下边的图片背景状态
    public UISprite[] n_UpdateShowYeSystemLimitButtonSpriteBGArr;

    private DBManager n_DBManager;
    private ControlManager n_ControllerManager;
    /// <summary>
    /// These fields hold the unlock-effect instances, one per feature. They are created only when
    /// the field is null, so each slot has at most one effect.
    /// </summary>
    GameObject nobjChuanguanEf;
    GameObject nobjQianHuaEf;
    GameObject nobjShopEf;
    GameObject nobjFormationEf;
    GameObject nobjTaofaEf;
    GameObject nobjDuobaoEf;
    //练级场景的遮罩组件
    public GameObject n_UpdateShowYeSystemCover;

    //锁按钮的深度参数
    private float n_LimitButtonDeep = -30;

    //关卡教程出现时的按钮缩放参数
    private float n_LimitButtonScaleX_Big = 1f;
    /// <summary>
    /// All six scale values are 1, so the "Big" and "Little" scale sets give the same result as
    /// things stand.
    /// </summary>
    private float n_LimitButtonScaleY_Big = 1f;
    private float n_LimitButtonScaleZ_Big = 1f;

    //商城开启时的按钮缩放参数
    private float n_LimitButtonScaleX_Little = 1f;
    private float n_LimitButtonScaleY_Little = 1f;
    private float n_LimitButtonScaleZ_Little = 1f;

    // Use this for initialization
    void Start()
    {
        // Both lookups use tags. If no object has the tag, GetComponent is called on null and
        // Start throws.
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        n_ControllerManager = GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>();
        // Slot 5 is switched off here. No later call in this class uses index 5, so it stays off.
        F_SetBottomBarButtonStatus(5, false);
    }

    // Update is called once per frame
    void Update()
    {
        // Update does nothing until the login data exists, because every flag below is read from
        // it.
        if (n_DBManager == null || n_DBManager.m_LoginDB == null)
        {
            return;
        }

        //强化锁
        if (n_LimitButton_PowerUp == null)
        {
            // The PowerUp overlay uses the small prefab. It is given button 7's draggable panel,
            // so a drag that starts on the overlay still scrolls the same panel.
            if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_Finish1Level3Stats == false)
            {
                ///初始化锁定按钮
                n_LimitButton_PowerUp = Instantiate(n_LimitButton_LittlePrefab, Vector3.zero, Quaternion.identity) as GameObject;
                n_LimitButton_PowerUp.GetComponent<UIDragPanelContents>().draggablePanel = n_UpdateShowYeSystemLimitButtonArr[7].GetComponent<UIDragPanelContents>().draggablePanel;
                n_LimitButton_PowerUp.transform.parent = n_UpdateShowYeSystemLimitButtonParentArr[7].transform;
                // Every lock overlay except Bag's is offset on z by n_LimitButtonDeep (-30) inside
                // the slot's parent, which keeps it apart from the button it covers.
                n_LimitButton_PowerUp.transform.localPosition = new Vector3(0, 0, n_LimitButtonDeep);
                n_LimitButton_PowerUp.transform.localScale = new Vector3(n_LimitButtonScaleX_Big, n_LimitButtonScaleY_Big, n_LimitButtonScaleZ_Big);
                n_LimitButton_PowerUp.GetComponent<ZZZ_UpdateShowYeSystemControllerButton>().F_SetTipsText(FeaturePromptContainer.getInstance().GetFeatureAlertWord(LoginDB.LoginDataType.Finish1Level3));
                n_LimitButton_PowerUp.GetComponent<ZZZ_UpdateShowYeSystemControllerButton>().F_SetButtonText(n_DBManager.F_GetStrById(144));

                ///隐藏强化按钮
                F_SetBottomBarButtonStatus(7, false);
            }
        }
        // This is a separate if rather than an else. When the flag is true, the creation block
        // above is skipped, so only this unlock path runs.
        if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_Finish1Level3Stats == true)
        {
            // Button 7 is re-enabled only when an overlay was actually removed. If the flag is
            // already true on the first frame, this code never calls
            // F_SetBottomBarButtonStatus(7), and the button keeps whatever state it started with.
            if (n_LimitButton_PowerUp != null)
            {
                DestroyImmediate(n_LimitButton_PowerUp);
                ///显示强化按钮
                F_SetBottomBarButtonStatus(7);
            }

            // The effect stays until m_PowerUpFightFinishStatus becomes true. It is created once
            // and then scaled to 164x104 at z -20.
            if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_PowerUpFightFinishStatus == false)
            {
                if (nobjQianHuaEf == null)
                {
                    nobjQianHuaEf =  Instantiate(Resources.Load("GuanqiaOhter/unlockEf_small_prefab")) as GameObject;
                    nobjQianHuaEf.transform.parent = n_UpdateShowYeSystemLimitButtonParentArr[7].transform;
                    nobjQianHuaEf.transform.localPosition = new Vector3(0, 0, -20);
                    nobjQianHuaEf.transform.localScale = new Vector3(164, 104, 1);
                }
            }
            else
            {
                if (nobjQianHuaEf != null)
                {
                    DestroyImmediate(nobjQianHuaEf);
                }
            }
        }
        //编队锁
        if (n_LimitButton_Formation == null)
        {
            if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_Finish1Level5Stats == false)
            {
                if (n_LimitButton_Formation == null)
                {
                    ///初始化锁定按钮
                    n_LimitButton_Formation = Instantiate(n_LimitButton_BigPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    n_LimitButton_Formation.transform.parent = n_UpdateShowYeSystemLimitButtonParentArr[2].transform;
                    n_LimitButton_Formation.transform.localPosition = new Vector3(0, 0, n_LimitButtonDeep);
                    n_LimitButton_Formation.transform.localScale = new Vector3(n_LimitButtonScaleX_Big, n_LimitButtonScaleY_Big, n_LimitButtonScaleZ_Big);
                    n_LimitButton_Formation.GetComponent<ZZZ_UpdateShowYeSystemControllerButton>().F_SetTipsText(FeaturePromptContainer.getInstance().GetFeatureAlertWord(LoginDB.LoginDataType.Finish1Level5));
                    n_LimitButton_Formation.GetComponent<ZZZ_UpdateShowYeSystemControllerButton>().F_SetButtonText(n_DBManager.F_GetStrById(244));

                    ///隐藏编队按钮
                    F_SetBottomBarButtonStatus(2, false);
                }
            }
        }
        //编队锁
        if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_Finish1Level5Stats == true)
        {
            ///显示编队按钮
            F_SetBottomBarButtonStatus(2);

            if (n_LimitButton_Formation != null)
            {
                DestroyImmediate(n_LimitButton_Formation);
            }

            if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_FormationFinishStatus == false)
            {
                if (nobjFormationEf == null)
                {
                    nobjFormationEf = Instantiate(Resources.Load("GuanqiaOhter/unlockEf_small_prefab")) as GameObject;
                    nobjFormationEf.transform.parent = n_UpdateShowYeSystemLimitButtonParentArr[2].transform;
                    nobjFormationEf.transform.localPosition = new Vector3(0, 0, -1);
                    // The Formation, Shop, Crusade and DuoBao effects call SetType(1) and sit at z
                    // -1. The PowerUp and Arena effects instead keep the default type and use an
                    // explicit scale.
                    nobjFormationEf.GetComponent<unlockEf_small>().SetType(1);
                }
            }
            else
            {
                if (nobjFormationEf != null)
                {
                    DestroyImmediate(nobjFormationEf);
                }
            }
        }
        //竞技场锁
        if (n_LimitButton_Arena == null)
        {
            // The Arena lock is gated by m_Finish6Level10Stats. Its overlay gets button 8's
            // draggable panel and a literal label rather than a string-table id.
            if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_Finish6Level10Stats == false)
            {
                ///初始化锁定按钮
                n_LimitButton_Arena = Instantiate(n_LimitButton_LittlePrefab, Vector3.zero, Quaternion.identity) as GameObject;
                n_LimitButton_Arena.GetComponent<UIDragPanelContents>().draggablePanel = n_UpdateShowYeSystemLimitButtonArr[8].GetComponent<UIDragPanelContents>().draggablePanel;
                n_LimitButton_Arena.transform.parent = n_UpdateShowYeSystemLimitButtonParentArr[8].transform;
                n_LimitButton_Arena.transform.localPosition = new Vector3(0, 0, n_LimitButtonDeep);
                n_LimitButton_Arena.transform.localScale = new Vector3(n_LimitButtonScaleX_Big, n_LimitButtonScaleY_Big, n_LimitButtonScaleZ_Big);
                n_LimitButton_Arena.GetComponent<ZZZ_UpdateShowYeSystemControllerButton>().F_SetTipsText(FeaturePromptContainer.getInstance().GetFeatureAlertWord(LoginDB.LoginDataType.Finish6Level10));
                n_LimitButton_Arena.GetComponent<ZZZ_UpdateShowYeSystemControllerButton>().F_SetButtonText("竞技");

                ///隐藏竞技按钮
                F_SetBottomBarButtonStatus(8, false);
            }
        }
        //竞技场锁
        if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_Finish6Level10Stats == true)
        {
            if (n_LimitButton_Arena != null)
            {
                DestroyImmediate(n_LimitButton_Arena);
                ///显示竞技按钮
                F_SetBottomBarButtonStatus(8);
            }
            // Once the arena is unlocked, this effect is tied to m_PassLevelFinishStatus rather
            // than to an arena-specific flag.
            if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_PassLevelFinishStatus == false)
            {
                if (nobjChuanguanEf == null)
                {
                    nobjChuanguanEf =  Instantiate(Resources.Load("GuanqiaOhter/unlockEf_small_prefab")) as GameObject;
                    nobjChuanguanEf.transform.parent = n_UpdateShowYeSystemLimitButtonParentArr[8].transform;
                    nobjChuanguanEf.transform.localPosition = new Vector3(0, 0, -20);
                    nobjChuanguanEf.transform.localScale = new Vector3(164, 104, 1);
                }
            }
            else
            {
                if (nobjChuanguanEf != null)
                {
                    DestroyImmediate(nobjChuanguanEf);
                }
            }
        }

        //商店锁
        if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_ShopUnlock == false)
        {
            if (n_LimitButton_Shop == null)
            {
                ///初始化锁定按钮
                n_LimitButton_Shop = Instantiate(n_LimitButton_BigPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                n_LimitButton_Shop.transform.parent = n_UpdateShowYeSystemLimitButtonParentArr[3].transform;
                n_LimitButton_Shop.transform.localPosition = new Vector3(0, 0, n_LimitButtonDeep);
                n_LimitButton_Shop.transform.localScale = new Vector3(n_LimitButtonScaleX_Big, n_LimitButtonScaleY_Big, n_LimitButtonScaleZ_Big);
                n_LimitButton_Shop.GetComponent<ZZZ_UpdateShowYeSystemControllerButton>().F_SetTipsText(FeaturePromptContainer.getInstance().GetFeatureAlertWord(LoginDB.LoginDataType.ShopUnlock));
                n_LimitButton_Shop.GetComponent<ZZZ_UpdateShowYeSystemControllerButton>().F_SetButtonText(n_DBManager.F_GetStrById(242));

                ///隐藏商店按钮
                n_UpdateShowYeSystemLimitButtonArr[3].SetActive(false);
                F_SetBottomBarButtonStatus(3, false);
            }
            // The shared cover gets the shop tip and an active collider on every locked frame. The
            // Bag block below writes the same cover afterwards, so its tip and collider state
            // overwrite these.
            n_UpdateShowYeSystemCover.GetComponent<ZZZ_UpdateShowYeSystemControllerButton>().F_SetTipsText(FeaturePromptContainer.getInstance().GetFeatureAlertWord(LoginDB.LoginDataType.ShopUnlock));
            n_UpdateShowYeSystemCover.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            ///显示商店按钮
            F_SetBottomBarButtonStatus(3);
            n_UpdateShowYeSystemLimitButtonArr[3].SetActive(true);
            n_UpdateShowYeSystemCover.GetComponent<BoxCollider>().enabled = false;

            if (n_LimitButton_Shop != null)
            {
                DestroyImmediate(n_LimitButton_Shop);
            }
            if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_ShopFinishStatus == false)
            {
                if (nobjShopEf == null)
                {
                    nobjShopEf = Instantiate(Resources.Load("GuanqiaOhter/unlockEf_small_prefab")) as GameObject;
                    nobjShopEf.transform.parent = n_UpdateShowYeSystemLimitButtonParentArr[3].transform;
                    nobjShopEf.transform.localPosition = new Vector3(0, 0, -1);
                    nobjShopEf.GetComponent<unlockEf_small>().SetType(1);
                }
            }
            else
            {
                if (nobjShopEf != null)
                {
                    DestroyImmediate(nobjShopEf);
                }
            }
        }

        //背包锁
        if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_PackageUnlock == false)
        {
            if (n_LimitButton_Bag == null)
            {
                ///初始化锁定按钮
                n_LimitButton_Bag = Instantiate(n_LimitButton_LittlePrefab, Vector3.zero, Quaternion.identity) as GameObject;
                n_LimitButton_Bag.GetComponent<UIDragPanelContents>().draggablePanel = n_UpdateShowYeSystemLimitButtonArr[6].GetComponent<UIDragPanelContents>().draggablePanel;
                n_LimitButton_Bag.transform.parent = n_UpdateShowYeSystemLimitButtonParentArr[6].transform;
                // The Bag overlay is the only one placed at z 0 and scaled with the "Little"
                // values. It reuses button 6's draggable panel.
                n_LimitButton_Bag.transform.localPosition = new Vector3(0, 0, 0);
                n_LimitButton_Bag.transform.localScale = new Vector3(n_LimitButtonScaleX_Little, n_LimitButtonScaleY_Little, n_LimitButtonScaleZ_Little);
                n_LimitButton_Bag.GetComponent<ZZZ_UpdateShowYeSystemControllerButton>().F_SetTipsText(FeaturePromptContainer.getInstance().GetFeatureAlertWord(LoginDB.LoginDataType.PackageUnlock));
                n_LimitButton_Bag.GetComponent<ZZZ_UpdateShowYeSystemControllerButton>().F_SetButtonText(n_DBManager.F_GetStrById(243));

                ///隐藏背包按钮
                F_SetBottomBarButtonStatus(6, false);
            }
            n_UpdateShowYeSystemCover.GetComponent<ZZZ_UpdateShowYeSystemControllerButton>().F_SetTipsText(FeaturePromptContainer.getInstance().GetFeatureAlertWord(LoginDB.LoginDataType.PackageUnlock));
            n_UpdateShowYeSystemCover.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            ///显示背包按钮
            F_SetBottomBarButtonStatus(6);
            n_UpdateShowYeSystemCover.GetComponent<BoxCollider>().enabled = false;

            if (n_LimitButton_Bag != null)
            {
                DestroyImmediate(n_LimitButton_Bag);
            }
        }

        // This runs after both the Shop and Bag blocks, so the cover can block input only while
        // the ShouYe tab is the current bottom-bar view, whatever the locks say.
        if (n_ControllerManager.mGshowBtn_type != UnderBarNew_BtnMgr.showBtn_type.ShouYe)
        {
            n_UpdateShowYeSystemCover.GetComponent<BoxCollider>().enabled = false;
        }

        //讨伐锁
        if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_Finish4Level5Stats == false)
        {
            // The Crusade lock uses the big prefab under parent 1 and takes its tip from the
            // Finish4Level5 alert word.
            if (n_LimitButton_Crusade == null)
            {
                ///初始化锁定按钮
                n_LimitButton_Crusade = Instantiate(n_LimitButton_BigPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                n_LimitButton_Crusade.transform.parent = n_UpdateShowYeSystemLimitButtonParentArr[1].transform;
                n_LimitButton_Crusade.transform.localPosition = new Vector3(0, 0, n_LimitButtonDeep);
                n_LimitButton_Crusade.transform.localScale = new Vector3(n_LimitButtonScaleX_Big, n_LimitButtonScaleY_Big, n_LimitButtonScaleZ_Big);
                string crusadeTips = FeaturePromptContainer.getInstance().GetFeatureAlertWord(LoginDB.LoginDataType.Finish4Level5);
                n_LimitButton_Crusade.GetComponent<ZZZ_UpdateShowYeSystemControllerButton>().F_SetTipsText(crusadeTips);
                n_LimitButton_Crusade.GetComponent<ZZZ_UpdateShowYeSystemControllerButton>().F_SetButtonText(n_DBManager.F_GetStrById(97));

                ///隐藏讨伐按钮
                F_SetBottomBarButtonStatus(1, false);
            }
        }
        else
        {
            ///显示讨伐按钮
	        if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_CrusadeFinishStatus == false)
	        {
		        if (nobjTaofaEf == null)
		        {
			        nobjTaofaEf = Instantiate(Resources.Load("GuanqiaOhter/unlockEf_small_prefab")) as GameObject;
			        nobjTaofaEf.transform.parent = n_UpdateShowYeSystemLimitButtonParentArr[1].transform;
			        nobjTaofaEf.transform.localPosition = new Vector3(0, 0, -1);
			        nobjTaofaEf.GetComponent<unlockEf_small>().SetType(1);
		        }
	        }
	        else
	        {
		        if (nobjTaofaEf != null)
		        {
			        DestroyImmediate(nobjTaofaEf);
		        }
	        }
	        F_SetBottomBarButtonStatus(1);
            // The overlay is deactivated, not destroyed, so the field stays non-null. If the flag
            // later reads false again, no second overlay is created and this one stays hidden.
            if (n_LimitButton_Crusade != null)
            {
                n_LimitButton_Crusade.SetActive(false);
            }
        }

        //夺宝锁
        if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_Finish7Level10Stats == false)
        {
            // DuoBao is gated by m_Finish7Level10Stats. It follows the same hide-not-destroy
            // pattern as Crusade, with the overlay under parent 0 and a literal label.
            if (n_LimitButton_DuoBao == null)
            {
                ///初始化锁定按钮
                n_LimitButton_DuoBao = Instantiate(n_LimitButton_BigPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                n_LimitButton_DuoBao.transform.parent = n_UpdateShowYeSystemLimitButtonParentArr[0].transform;
                n_LimitButton_DuoBao.transform.localPosition = new Vector3(0, 0, n_LimitButtonDeep);
                n_LimitButton_DuoBao.transform.localScale = new Vector3(n_LimitButtonScaleX_Big, n_LimitButtonScaleY_Big, n_LimitButtonScaleZ_Big);
                string duoBaoTips = FeaturePromptContainer.getInstance().GetFeatureAlertWord(LoginDB.LoginDataType.Finish6Level10);
                n_LimitButton_DuoBao.GetComponent<ZZZ_UpdateShowYeSystemControllerButton>().F_SetTipsText(duoBaoTips);
                n_LimitButton_DuoBao.GetComponent<ZZZ_UpdateShowYeSystemControllerButton>().F_SetButtonText("夺宝");

                ///隐藏夺宝按钮
                F_SetBottomBarButtonStatus(0, false);
            }
        }
        else
        {
            ///显示夺宝按钮
            if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_DuoBaoFinish == false)
            {
                if (nobjDuobaoEf == null)
                {
                    nobjDuobaoEf = Instantiate(Resources.Load("GuanqiaOhter/unlockEf_small_prefab")) as GameObject;
                    nobjDuobaoEf.transform.parent = n_UpdateShowYeSystemLimitButtonParentArr[0].transform;
                    nobjDuobaoEf.transform.localPosition = new Vector3(0, 0, -1);
                    nobjDuobaoEf.GetComponent<unlockEf_small>().SetType(1);
                }
            }
            else
            {
                if (nobjDuobaoEf != null)
                {
                    DestroyImmediate(nobjDuobaoEf);
                }
            }

            F_SetBottomBarButtonStatus(0);
            if (n_LimitButton_DuoBao != null)
            {
                // The same rule applies here: setting the overlay inactive leaves
                // n_LimitButton_DuoBao non-null for good.
                n_LimitButton_DuoBao.SetActive(false);
            }
        }
    }

    //设置背景当前的按钮状态
    private void F_SetBottomBarButtonStatus(int nIndex = 0, bool nStatus = true)
    {
        // The index is checked only against the button array, so the sprite array must be at least
        // as long. The background array is checked separately and may be shorter or hold null
        // entries, which are skipped. With no arguments, the call enables slot 0.
        if (nIndex < n_UpdateShowYeSystemLimitButtonArr.Length)
        {
            // The collider decides whether the button can be clicked, and the sprite decides
            // whether it is visible. Both follow nStatus together.
            n_UpdateShowYeSystemLimitButtonArr[nIndex].gameObject.GetComponent<BoxCollider>().enabled = nStatus;
            n_UpdateShowYeSystemLimitButtonSpriteArr[nIndex].enabled = nStatus;

            if (nIndex < n_UpdateShowYeSystemLimitButtonSpriteBGArr.Length)
            {
                if (n_UpdateShowYeSystemLimitButtonSpriteBGArr[nIndex] != null)
                {
                    n_UpdateShowYeSystemLimitButtonSpriteBGArr[nIndex].enabled = nStatus;
                }
            }
        }
    }
}
