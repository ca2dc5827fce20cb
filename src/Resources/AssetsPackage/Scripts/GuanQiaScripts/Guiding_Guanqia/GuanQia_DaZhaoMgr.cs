/*
 * Plays a one-shot animation for a chosen big skill on the Taget sprite, then clears the big-skill
 * flag in the story-obstacle data when it ends. Start runs Init, which hides the object, sprite
 * and optional collider and loads each of the four AnimHandles with its atlases. F_PlayDaZhaoAnim
 * shows them again and starts one handle, naming a callback method on this GameObject. Update
 * ticks all handles, and each callback waits for a fixed final frame index before hiding the
 * sprite, resetting the handle and clearing the flag. Only the Lei callback goes on to report a
 * beginner-guide step.
 */
using UnityEngine;


public class GuanQia_DaZhaoMgr : MonoBehaviour 
{
    public enum EM_DaZhao
    {
        none = 0,
        Bing,
        Dao,
        Huo,
        Lei
    }

    /// 
    /// 要播放动画的对象
    /// 
    public GameObject Taget;
    DBManager Script_DBManager;
    public UIAtlas[] UIAtlas_Bing;
    public UIAtlas[] UIAtlas_Dao;
    public UIAtlas[] UIAtlas_Huo;
    public UIAtlas[] UIAtlas_Lei;
    //引导！
    CustomDelegate.BeginnerGuideStepDelegate n_BeginnerGuideStepDelegate = null;
    /// <summary>
    /// Follows the same rule as the delegate: only a step other than Null replaces the stored one.
    /// </summary>
    BeginnerGuideDataType.BeginnerGuideStep n_Step;
    public int FrameSpeed = 12;
	AnimHandle m_playAnimHandle_Bing = new AnimHandle();
	AnimHandle m_playAnimHandle_Dao = new AnimHandle();
	AnimHandle m_playAnimHandle_Huo = new AnimHandle();
	AnimHandle m_playAnimHandle_Lei = new AnimHandle();
            
	// Use this for initialization
	void Start()
	{
		Init();
	}
    // Update is called once per frame
	// 更新肯定是放在Update中的。。
	void Update()
    {
		m_playAnimHandle_Bing.F_Update();
		m_playAnimHandle_Dao.F_Update();
		m_playAnimHandle_Huo.F_Update();
		m_playAnimHandle_Lei.F_Update();
    }

    /// <summary>
    /// 播放大招动画
    /// </summary>
    /// <param name="n_EM_DaZhao"></param>
    public void F_PlayDaZhaoAnim(EM_DaZhao n_EM_DaZhao, CustomDelegate.BeginnerGuideStepDelegate nDelegate = null, BeginnerGuideDataType.BeginnerGuideStep nStep = BeginnerGuideDataType.BeginnerGuideStep.Null)
    {
        //开启开关
        this.gameObject.SetActiveRecursively(true);
        // Init switched off the sprite and collider, so both are switched back on before playing.
        Taget.GetComponent<UISprite>().enabled = true;
        if (Taget.GetComponent<BoxCollider>() != null)
        {
            Taget.GetComponent<BoxCollider>().enabled = true;
        }
    

        if (nDelegate != null)
        {
            n_BeginnerGuideStepDelegate = nDelegate;
        }

        if (nStep != BeginnerGuideDataType.BeginnerGuideStep.Null)
        {
            n_Step = nStep;
        }

        // The string arguments match the CallBackFun method names, so renaming either side breaks
        // the callback. none and any other value only log an error and start nothing.
        switch (n_EM_DaZhao)
        {
            case EM_DaZhao.Bing:
				m_playAnimHandle_Bing.F_StartPlayAnim(true,false,this.gameObject,"CallBackFun_Bing");
                break;
            case EM_DaZhao.Dao:
				m_playAnimHandle_Dao.F_StartPlayAnim(true,false,this.gameObject,"CallBackFun_Dao");
                break;
            case EM_DaZhao.Huo:
				m_playAnimHandle_Huo.F_StartPlayAnim(true,false,this.gameObject,"CallBackFun_Huo");
                break;
            case EM_DaZhao.Lei:
				m_playAnimHandle_Lei.F_StartPlayAnim(true,false,this.gameObject,"CallBackFun_Lei");
                break;
            default:
                Debug.LogError("F_PlayDaZhaoAnim_______");
                break;
        }
    
 
    }

    void Init()
    {
        if (Script_DBManager == null)
        {
            Script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        // Hidden from the start; F_PlayDaZhaoAnim makes it visible again.
        this.gameObject.SetActiveRecursively(false);
        Taget.GetComponent<UISprite>().enabled = false;
        if(Taget.GetComponent<BoxCollider>() != null)
        {
            Taget.GetComponent<BoxCollider>().enabled = false;
        }

        // One UISprite is shared by all four handles.
        UISprite uiSprite = Taget.GetComponent<UISprite>();
        m_playAnimHandle_Bing.F_SetPlayAnimObj(uiSprite);
        m_playAnimHandle_Bing.AnimPlaySpeed = FrameSpeed;

        for (int i = 0; i < UIAtlas_Bing.Length;i++ )
        {
            m_playAnimHandle_Bing.F_AddAnimAtlas(UIAtlas_Bing[i]);
        }

		m_playAnimHandle_Dao.F_SetPlayAnimObj(uiSprite);
		m_playAnimHandle_Dao.AnimPlaySpeed = FrameSpeed;
        
        for (int i = 0; i < UIAtlas_Dao.Length; i++)
        {
			m_playAnimHandle_Dao.F_AddAnimAtlas(UIAtlas_Dao[i]);
        }

		m_playAnimHandle_Huo.F_SetPlayAnimObj(uiSprite);
		m_playAnimHandle_Huo.AnimPlaySpeed = FrameSpeed;
        
        for (int i = 0; i < UIAtlas_Huo.Length; i++)
        {
			m_playAnimHandle_Huo.F_AddAnimAtlas(UIAtlas_Huo[i]);
        }

		m_playAnimHandle_Lei.F_SetPlayAnimObj(uiSprite);
		m_playAnimHandle_Lei.AnimPlaySpeed = FrameSpeed;
        
        for (int i = 0; i < UIAtlas_Lei.Length; i++)
        {
			m_playAnimHandle_Lei.F_AddAnimAtlas(UIAtlas_Lei[i]);
        }

        
    }

    /// <summary>
    /// Runs on every callback from the Bing handle but acts only when AnimPlayIndex equals 45. It
    /// then hides the sprite and collider, sets the index back to 1 so the next play restarts, and
    /// clears the big-skill flag. The GameObject itself stays active.
    /// </summary>
    void CallBackFun_Bing()
    {
        if ( m_playAnimHandle_Bing.AnimPlayIndex == 45)
        {
            Taget.GetComponent<UISprite>().enabled = false;
            if (Taget.GetComponent<BoxCollider>() != null)
            {
                Taget.GetComponent<BoxCollider>().enabled = false;
            }
            m_playAnimHandle_Bing.AnimPlayIndex = 1;
            CloseUseDaZhao();
        }
 
    }

    /// <summary>
    /// Works like CallBackFun_Bing, but the Dao animation ends at index 48.
    /// </summary>
    void CallBackFun_Dao()
    {
        if (m_playAnimHandle_Dao.AnimPlayIndex == 48)
        {
            Taget.GetComponent<UISprite>().enabled = false;
            if (Taget.GetComponent<BoxCollider>() != null)
            {
                Taget.GetComponent<BoxCollider>().enabled = false;
            }
            m_playAnimHandle_Dao.AnimPlayIndex = 1;
            CloseUseDaZhao();
        }
    }

    /// <summary>
    /// Works like CallBackFun_Bing, but the Huo animation also ends at index 48.
    /// </summary>
    void CallBackFun_Huo()
    {
		if (m_playAnimHandle_Huo.AnimPlayIndex == 48)
        {
            Taget.GetComponent<UISprite>().enabled = false;
            if (Taget.GetComponent<BoxCollider>() != null)
            {
                Taget.GetComponent<BoxCollider>().enabled = false;
            }
			m_playAnimHandle_Huo.AnimPlayIndex = 1;
            CloseUseDaZhao();
            
        }
    }

    /// <summary>
    /// Ends at index 47. After clearing the flag, it reports the stored guide step, but only when
    /// both a delegate and a non-Null step have been kept.
    /// </summary>
    void CallBackFun_Lei()
    {
		if (m_playAnimHandle_Lei.AnimPlayIndex == 47)
        {
            Taget.GetComponent<UISprite>().enabled = false;
            if (Taget.GetComponent<BoxCollider>() != null)
            {
                Taget.GetComponent<BoxCollider>().enabled = false;
            }
			m_playAnimHandle_Lei.AnimPlayIndex = 1;
            CloseUseDaZhao();
            if (n_BeginnerGuideStepDelegate != null && n_Step != BeginnerGuideDataType.BeginnerGuideStep.Null)
			{
                n_BeginnerGuideStepDelegate(n_Step);
				return;
			}
            
            
        }
    }
    //把开关关闭。
    void CloseUseDaZhao()
    {
        // Script_DBManager is found in Init, so this depends on Start having run.
        Script_DBManager.m_StoryObstacleDB.isUseBigSkill = false;//设置为不使用大招了。
    }
}
