/*
 * Shows the logged-in player's name on the right-hand label and switches which of two player
 * portraits is visible. Start looks up the managers on the object tagged DBManager, so that object
 * must exist when this component starts.
 */
using UnityEngine;

public class BeginnerGuideTips3_IconPanelManager : MonoBehaviour {
    public UIFilledSprite n_IconLeft;
    public UIFilledSprite n_IconRight;

    public UILabel n_RightPlayerLable;  // 右边玩家名称

    public GameObject n_LeftPlayer; // 左边玩家头像
    public GameObject n_RightPlayer;    // 右边玩家头像

    private DBManager n_DBManager;
    private AtlasManager n_AtlasManager;

    public enum IconShowStatus
    {
        Left = 0,
        Right = 1,
        OffTheIconOfCoin,
    }

    private void Start()
    {
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        // Taken from the same object as DBManager.
        n_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();

        n_RightPlayerLable.text = n_DBManager.m_LoginDB.F_GetLoginValue().m_strName;
    }

    /// <summary> 设置头像显示状态 </summary>
    public void F_SetIconShowStatus(IconShowStatus nStatus = IconShowStatus.Left)
    {
        // Both portraits are hidden first, so exactly one ends up active.
        n_LeftPlayer.SetActiveRecursively(false);
        n_RightPlayer.SetActiveRecursively(false);
        if (nStatus == IconShowStatus.Left)
        {
            n_LeftPlayer.SetActiveRecursively(true);
        }
        else
        {
            n_RightPlayer.SetActiveRecursively(true);
        }
    }
}
