/*
 * Drives the game-setting box. Start mirrors the saved BGM, sound and animation settings into the
 * checkboxes and caches the managers, and F_ButtonFunction routes each button to its action. The
 * three toggles save their setting through SettingDB, and the BGM toggle also restarts the game
 * background music. The feedback button opens the platform feedback on Web91 builds, or the local
 * feedback prefab as an alert otherwise.
 */
using UnityEngine;

//设置面板 [游戏设置]的按钮管理者

public class GameSettingButtonManager : MonoBehaviour
{
    public enum GameSettingButtonType : int
    {
        BGMButton = 0,
        SountButton = 1,
        GameAnimationButton = 2,
        SuggestionFeedBackButton = 3,
    }

    //通用管理者
    private DBManager n_DBManager;
    private AlertMgr n_AlertManager;
    private NetManager n_NetManager;

    public UICheckbox n_CheckBoxBGM;
    public UICheckbox n_CheckBoxSound;
    public UICheckbox n_CheckBoxAnimation;
    public GameObject n_SuggestFeedbackPrefab;
    
    void Start()
    {
        //通用管理者
        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        // Each checkbox is set from its stored flag so the box opens showing the saved state.
        if (n_DBManager.m_SettingDB.F_GetSettingData(SettingDB.SettingDataType.SettingBGM) == false)
        {
            n_CheckBoxBGM.isChecked = false;
        }
        else
        {
            n_CheckBoxBGM.isChecked = true;
        }
        if (n_DBManager.m_SettingDB.F_GetSettingData(SettingDB.SettingDataType.SettingSound) == false)
        {
            n_CheckBoxSound.isChecked = false;
        }
        else
        {
            n_CheckBoxSound.isChecked = true;
        }

        //我也不知道为什么animation的CheckBox会为null
        if (n_DBManager.m_SettingDB.F_GetSettingData(SettingDB.SettingDataType.SettingAnimation) == false && n_CheckBoxAnimation != null)
        {
            // Unlike BGM and sound, the animation box is only ever unchecked here, never set to
            // checked, and it is skipped when unassigned.
            n_CheckBoxAnimation.isChecked = false;
        }

        if (n_AlertManager == null)
        {
            n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }
        if (n_NetManager == null)
        {
            n_NetManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
        }
    }    

    //按钮管理者
    public void F_ButtonFunction(GameSettingButtonType n_ButtonType)
    {
        switch (n_ButtonType)
        {
            case GameSettingButtonType.BGMButton:
                {
                    BGMButton();
                    break;
                }
            case GameSettingButtonType.SountButton:
                {
                    SoundButton();
                    break;
                }
            case GameSettingButtonType.GameAnimationButton:
                {
                    GameAnimationButton();
                    break;
                }
            case GameSettingButtonType.SuggestionFeedBackButton:
                {
                    SuggestionFeedBackButton();
                    break;
                }
        }
    }

    //按钮功能 [背景音乐]
    void BGMButton()
    {

        // Saved before the music call, so GameSoundManager is asked to play gameBG only after the
        // setting has changed.
        n_DBManager.m_SettingDB.F_SaveSettingData(SettingDB.SettingDataType.SettingBGM);

        //更新背景音乐
        GameSoundManager n_GameSoundManager = n_NetManager.gameObject.GetComponent<GameSoundManager>();
        // The sound manager lives on the NetManager object, not on this box.
        n_GameSoundManager.F_PlayNewBGMusic(GameSoundManager.EM_BGMusic.gameBG);
    }

    //按钮功能 [音效开关]
    void SoundButton()
    {
        n_DBManager.m_SettingDB.F_SaveSettingData(SettingDB.SettingDataType.SettingSound);
    }

    //按钮功能 [动画开关]
    void GameAnimationButton()
    {
        n_DBManager.m_SettingDB.F_SaveSettingData(SettingDB.SettingDataType.SettingAnimation);
    }

    //按钮功能 [意见反馈]
    void SuggestionFeedBackButton()
    {
        // Web91 builds hand feedback to the device platform and return; all others open
        // n_SuggestFeedbackPrefab through AlertMgr.
        if (n_DBManager.V_GameType == EM_GameVerType.Web91)
        {
            //91意见反馈
            n_DBManager.m_DeviceFun.UserFeedback();
            return;
        }

        //本地意见反馈
        n_AlertManager.F_ShowAlert(n_SuggestFeedbackPrefab);
    }
}
