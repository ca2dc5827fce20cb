/*
 * Drives a button shown when the player has no items of some kind. Start fills the label from a
 * string id chosen by button type. F_ButtonFunction sends the click to the matching screen, or
 * shows a tip if a beginner milestone has not been reached. The setters must run before Start for
 * the type and text id to affect the label, and clicks do nothing until
 * F_SetSupportButtonFunctionStatus(true) is called.
 */
using UnityEngine;
public class NoItemTipsButtonManager : MonoBehaviour
{
    public enum ButtonType
    {
        Null = 0,
        EquButton = 1,
        ItemButton = 2,
        PowerUpCardButton = 3,
        Treatrue = 4,
    }
    private DBManager n_DBManager;
    private bool n_beSupportButtonFunctionStatus = false;
    /// <summary>
    /// Defaults to Null, which makes Start use n_TextNum instead of a fixed string id.
    /// </summary>
    private ButtonType n_ButtonType = 0;
    private int n_TextNum = 0;
    public GameObject n_TipsPrefab;
    private InitTipsManager n_InitTipsManager;
    void Start()
    {
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        n_InitTipsManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>();
        // Treatrue has no label case here, so its label keeps the prefab text.
        switch (n_ButtonType)
        {
            case ButtonType.EquButton:
                this.GetComponent<NoItemTipsLableManager>().F_SetLableText(n_DBManager.F_GetStrById(524));
                break;
            case ButtonType.ItemButton:
                this.GetComponent<NoItemTipsLableManager>().F_SetLableText(n_DBManager.F_GetStrById(525));
                break;
            case ButtonType.PowerUpCardButton:
                this.GetComponent<NoItemTipsLableManager>().F_SetLableText(n_DBManager.F_GetStrById(527));
                break;
        }
        // Example: with type Null and F_SetLableText(100) called beforehand, the label shows the
        // string with id 100.
        if (n_ButtonType == 0)
        {
            this.GetComponent<NoItemTipsLableManager>().F_SetLableText(n_DBManager.F_GetStrById(n_TextNum));
        }
    }
    public void F_ButtonFunction()
    {
        if (n_beSupportButtonFunctionStatus)
        {
            // Null has no case here, so a click does nothing.
            switch (n_ButtonType)
            {
                case ButtonType.Treatrue:
                    // Each gated type checks a different beginner flag. When the flag is set the
                    // click navigates; otherwise it opens the tip panel with a message naming the
                    // stage to clear.
                    if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_Finish7Level10Stats == true)
                    {
                        // If the scroll manager has no instance yet, navigation is skipped without
                        // any message.
                        if (UnderBar_ScrollMgr.getInstance() != null)
                        {
                            UnderBar_ScrollMgr.getInstance().Click_DuoBao();
                        }
                    }
                    else
                    {
                        n_InitTipsManager.F_InitTipsPanel();
                        n_InitTipsManager.F_InitTips(n_TipsPrefab, "需要完成第六章第十关", -70);
                    }
                    break;
                case ButtonType.EquButton:
                    if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_Finish4Level5Stats == true)
                    {
                        if (UnderBar_ScrollMgr.getInstance() != null)
                        {
                            UnderBar_ScrollMgr.getInstance().Click_TaoFa();
                        }
                    }
                    else
                    {
                        n_InitTipsManager.F_InitTipsPanel();
                        n_InitTipsManager.F_InitTips(n_TipsPrefab, "需完成第三章第五关", -70);
                    }
                    break;
                case ButtonType.ItemButton:
                    if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_Finish1Level3Stats)
                    {
                        // When the ShopQKD guide check passes, this loads the FirstShop scene with
                        // the ShouYe tab; otherwise it switches state to ShangCheng.
                        if (n_DBManager.m_LoginDB.F_GetGotoBeginnerGuideResult(LoginDB.GameGuideType.ShopQKD))
                        {//回到商城第一页
                            n_DBManager.F_ChangeScence("FirstShop", UnderBarNew_BtnMgr.showBtn_type.ShouYe);

                        }
                        else
                        {
                            n_DBManager.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.ShangCheng, false);
                        }
                    }
                    else
                    {
                        n_InitTipsManager.F_InitTipsPanel();
                        n_InitTipsManager.F_InitTips(n_TipsPrefab, "需完成序章第三关", -70);
                    }
                    break;
                case ButtonType.PowerUpCardButton:
                    // Power-up cards have no milestone gate.
                    n_DBManager.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.XianFu, false);
                    break;
            }
        }
    }

    /// <summary>
    /// Clicks are ignored until this is called with true.
    /// </summary>
    public void F_SetSupportButtonFunctionStatus(bool nStatus = false)
    {
        n_beSupportButtonFunctionStatus = nStatus;
    }
    public void F_SetButtonType(ButtonType nButtonType = 0)
    {
        Debug.Log("nButtonType________:" + nButtonType);
        n_ButtonType = nButtonType;
    }

    public void F_SetLableText(int nTextNum)
    {
        n_TextNum = nTextNum;
    }

    
}
