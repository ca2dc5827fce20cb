/*
 * Shows a clickable boss portrait that bobs up and down while looping glow animations play behind
 * and in front of it. While the object is enabled the boss background music plays, and disabling
 * it restores the normal game music. Pressing the portrait reports one kill for the current story
 * obstacle and then destroys the object. F_ChangePic swaps the portrait image, using a picture
 * name looked up from the card id in the config tables.
 */
using UnityEngine;

public class BossNewMgr : MonoBehaviour
{
    /// <summary>
    /// boss的头像
    /// </summary>
    public GameObject Pic ;
    /// <summary>
    /// boss的闪光背景
    /// </summary>
    public GameObject Bg ;
    /// <summary>
    /// boss的闪光前景
    /// </summary>
    public GameObject Fg ;
    /// <summary>
    /// boss的头像得整体
    /// </summary>
    public GameObject Pic_Boby ;

    private AtlasManager script_AtlasManager;
    private DBManager script_DBManager;
    private CustomDelegate.AppDelegate m_AppDelegate;

    /// <summary>
    /// Bounce limits for Pic_Boby's local y. The step is added every frame and flips sign at either
    /// limit.
    /// </summary>
    private int m_MonstFloatUp = 13;
    private int m_MonstFloatDown = -9;
    private float m_MonstChangeFloat = 0.25f;

    // Use this for initialization
    void Start()
    {
        Find();
        Bg.GetComponent<GuqnQia_AnimMgr>().F_Play_LoopTrue();
        Fg.GetComponent<GuqnQia_AnimMgr>().F_Play_LoopTrue();
    }

    // Update is called once per frame
    void Update()
    {
        //开时动作，怪物缓慢飘动
        Pic_Boby.transform.localPosition = new Vector3(Pic_Boby.transform.localPosition.x,
            Pic_Boby.transform.localPosition.y + m_MonstChangeFloat, Pic_Boby.transform.localPosition.z);
        // Bounds are checked after moving, so y can pass a limit by less than one step. From 12.9
        // it reaches 13.15, and the step becomes -0.25.
        if (Pic_Boby.transform.localPosition.y >= m_MonstFloatUp || Pic_Boby.transform.localPosition.y <= m_MonstFloatDown)
        {
            m_MonstChangeFloat *= -1;
        }
    }

    private void OnEnable()
    {
        GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>().F_setBGMusic(GameSoundManager.EM_BGMusic.BossBG);
    }

    private void OnDisable()
    {
        // This also runs when OnPress destroys the object, so the game music returns after the
        // boss is pressed.
        GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>().F_setBGMusic(GameSoundManager.EM_BGMusic.gameBG);
    }

    private void Find()
    {
        script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
    }

    /// <summary>
    /// 点击boss的触发事件
    /// </summary>
    /// <param name="IsPress"></param>
    private void OnPress(bool IsPress)
    {
        if (IsPress)
        {

            // Without a DBManager the kill is not reported, but the boss is still destroyed.
            if (script_DBManager)
            {
                script_DBManager.m_StoryObstacleDB.UpdateKillMonstToServer(script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId(), 1, null);
            }

            Destroy(this.gameObject);
        }

    }

    public void F_ChangePic(int _nCardId)
    {
        string strBuffer = GetPicPathByCardId(_nCardId);
        // script_AtlasManager is set by the Find call inside GetPicPathByCardId, so this works
        // even before Start has run.
        script_AtlasManager.F_ChangeCardAtlas(Pic,
                                                strBuffer,
                                                AtlasManager.ImageType.Background,
                                                AtlasManager.SpriteType.SlicedSprite,
                                                false,
                                                false);
    }

    private string GetPicPathByCardId(int nCardId)
    {
        Find();
        // Fallback picture used when the id matches none of the four tables.
        string strPath = "JS_0020.png";
        // Tables are checked in order: human, equipment, props, shatter. The first that claims the
        // id supplies the picture name.
        if(script_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(nCardId))
        {
            strPath = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nCardId).pic;
        }
        else if(script_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(nCardId))
        {
            strPath = script_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(nCardId))
        {
            strPath = script_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(nCardId))
        {
            strPath = script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(nCardId).strPicName;
        }
        return strPath;
    }
}
