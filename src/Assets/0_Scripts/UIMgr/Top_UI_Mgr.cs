/*
 * Runs the in-fight top HUD: score, gold, combo counter, card count, level name, prop buttons and
 * an animated player HP bar. Other scripts reach it through the static instance set in Awake and
 * report events to it: score gains, damage, gold, cards and props. It updates the labels and keeps
 * running totals that end-of-level code reads back through the getters. Max and current HP are
 * held only as DBManager.Encrypt strings and are decrypted and parsed for every calculation.
 * Expected order is Init on enable, ResetPanel to roll HP and hide labels, StartFight to show
 * them, with both kill-boss callbacks set before damage can reach zero or gold arrives after
 * LevelOver.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Top_UI_Mgr : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so getInstance returns the most recently awakened instance, or null
    /// before any Awake has run.
    /// </summary>
    private static Top_UI_Mgr ui_mgr;
    public UISlicedSprite mPlayBtnSprite;
    public HurtNum m_HurtNumAttackScore;
    public HurtNum m_HurtNumAttackPlayer;
    public UILabel m_Zongshanhai_Label;
    public UILabel m_Gold_Label;
    public UISlider m_palyer_hp_bar;
    public UIFilledSprite cover_m_palyer_hp_bar;
    public UISlider shine_palyer_hp_bar;
    public UILabel m_PlayerHP_Label;
    public UILabel m_Continuousattacks_Label;
    public UILabel m_Last_Continuousattacks_Label;
    public UIFont m_LianjiFont100;
    public UIFont m_LianjiFont;
    public UILabel m_LevelNameLabel;
    public UILabel m_CardNumLabel;
    public UISprite m_baihuSprite;
    public UISprite m_xunwuSprite;
    public UILabel m_baihuNumLabel;
    public UILabel m_xunwuNumLabel;
    public GameObject m_ObjProp00;
    public GameObject m_ObjProp01;
    public GameObject m_ObjProp02;

    private DBManager script_DBManager;
    private AlertMgr script_AlertMgr;
    private DelegateMgr m_DelegateMgr;
    private GuanQiaCEOMgr script_GuanQiaCEOMgr;
    /// <summary>
    /// Level score total; doubled gains are added here already doubled.
    /// </summary>
    private int n_zongshanhai_value;
    /// <summary>
    /// Both HP fields hold encrypted text; every read goes through DBManager.Decrypt and then
    /// Int32.Parse, which throws if the decrypted text is not an integer.
    /// </summary>
    private string n_playerAllHP;
    private string n_playerCurrHP;
    private int n_PlayerContinuousattacksNum;
    /// <summary>
    /// Best combo of the level, updated only when the player takes damage.
    /// </summary>
    private int n_playerLastContinuousattacksNum;
    private Dictionary<int, int> nCardList;
    private int n_AddGoldInt;
    private int n_CardNumForMonst;
    private int n_CardNumForBoss;
    /// <summary>
    /// Whole-second timeSinceLevelLoad value until which score gains are doubled; the default 0
    /// never doubles because timeSinceLevelLoad is never negative.
    /// </summary>
    private int nDoubleScoreTimer;
    /// <summary>
    /// Armed by LevelOver and consumed by the next AddGold, which fires the success callback once;
    /// while set, OnPauseBtn does nothing.
    /// </summary>
    private bool n_isLevelOver;
    private bool n_isUseQinglongSkill;
    private CustomDelegate.AppDelegate m_KillBossFailAppDelegate;
    private CustomDelegate.AppDelegate m_KillBossSuccessAppDelegate;
    /// <summary>
    /// Fill fraction the cover sprite is tweening toward; SynchronousHp stops once the fill equals
    /// it.
    /// </summary>
    private float targetValue;
    /// <summary>
    /// Remaining uses of each prop button, reset to 3 when ActiveProp activates that prop.
    /// </summary>
    private int n_usebaihuNum = 3;
    private int n_usexunwuNum = 3;

    public static Top_UI_Mgr getInstance()
    {
        return ui_mgr;
    }

    void Awake()
    {
        ui_mgr = this;
    }

    /// <summary>
    /// 获取玩家总血量
    /// </summary>
    /// <returns></returns>
    public int GetPlayerAllHP()
    {
        return Int32.Parse(DBManager.Decrypt(n_playerAllHP));
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    /// <summary>
    /// Resets per-level counters and labels. Start and OnEnable both call this, so it runs twice on
    /// first activation; the null checks keep the tag lookups from repeating. HP, prop uses and the
    /// double-score timer are not reset here.
    /// </summary>
    private void Init()
    {
        n_PlayerContinuousattacksNum = 0;
        n_playerLastContinuousattacksNum = 0;
        n_AddGoldInt = 0;
        n_CardNumForBoss = 0;
        n_CardNumForMonst = 0;
        n_zongshanhai_value = 0;
        m_Zongshanhai_Label.text = "0";
        m_Gold_Label.text = "0";
        m_Continuousattacks_Label.text = "0";
        m_Last_Continuousattacks_Label.text = "0";
        m_CardNumLabel.text = "0";
        n_isLevelOver = false;

        if (script_AlertMgr == null)
        {
            // FindGameObjectWithTag returns null when no object has the tag, so the scene must
            // contain tagged EventManager, DBManager and NetManager objects or GetComponent
            // throws.
            script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }

        if (script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }

        if (m_DelegateMgr == null)
        {
            m_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
        }

        if (nCardList == null)
        {
            nCardList = new Dictionary<int, int>();
        }
        else
        {
            nCardList.Clear();
        }
    }

    private void OnPauseBtn()
    {
        if (n_isLevelOver)
        {
            return;
        }
        // Passes this GameObject and the method name OnBackLastPanel, which receives the alert's
        // result.
        script_AlertMgr.F_ShowAlert((GameObject)Resources.Load("AlertPrefab/PauseMsgBox"), string.Empty, this.gameObject, "OnBackLastPanel", string.Empty);
    }

    /// <summary>
    /// Any affirmative result (True, Confirm, OK or forgo) reports a zero-result fight for the
    /// current obstacle to the server. Forgo also schedules a player info refresh. The panel goes
    /// back for every result, including ones that are not reported.
    /// </summary>
    public void OnBackLastPanel(AlertMgr.EM_AlertRetVal notify)
    {
        Debug.LogWarning("Invoke Method<BackLastPanel> !");
        if (script_GuanQiaCEOMgr == null)
            script_GuanQiaCEOMgr = GameObject.FindGameObjectWithTag("GuanQiaCEO").GetComponent<GuanQiaCEOMgr>();
        if (notify == AlertMgr.EM_AlertRetVal.True || notify == AlertMgr.EM_AlertRetVal.Confirm
            || notify == AlertMgr.EM_AlertRetVal.OK || notify == AlertMgr.EM_AlertRetVal.forgo)
        {
            script_DBManager.m_StoryObstacleDB.GetFightResultToServer(
                script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId(),
                "0,0", 0, 0, null, true);
            if (notify == AlertMgr.EM_AlertRetVal.forgo)
            {
                // The delay runs through Invoke by name, so renaming UpdatePlayerInfo silently
                // stops the refresh.
                Invoke("UpdatePlayerInfo", 0.3f);
            }

        }
        script_GuanQiaCEOMgr.OnBackLastPanel();
    }

    private void UpdatePlayerInfo()
    {
        script_DBManager.m_PlayerDB.F_SendPlayerInfoRequest();
    }

    // Update is called once per frame
    void Update()
    {
        // A timeScale above 0.5 counts as running and shows the pause icon. Slow motion at 0.5 or
        // below shows the play icon.
        if (Time.timeScale > 0.5f)
        {
            //暂停按钮
            mPlayBtnSprite.spriteName = "Pause_btn";
        }
        else
        {
            //开始按钮
            mPlayBtnSprite.spriteName = "Play_btn";
        }
    }

    void OnDisable()
    {
    }

    void OnEnable()
    {
        Init();
    }

    /// <summary>
    /// 设置击杀妖怪获得分数动画和玩家血量
    /// </summary>
    /// <param name="_value">分数</param>
    public void SetAttackScoreAnim(int _value)
    {
        // The timer stores truncated seconds. Example: the prop used at 12.7 s stores 17, so a
        // 30-point kill at 15 s adds 60, and from 17 s on it adds 30. That gives an effective
        // window of 4.3 s.
        if (nDoubleScoreTimer > Time.timeSinceLevelLoad)
        {
            _value = _value * 2;
        }
        m_HurtNumAttackScore.SetHurtValue("+" + _value.ToString());
        n_zongshanhai_value += _value;
        m_Zongshanhai_Label.text = n_zongshanhai_value.ToString();
    }
    /// <summary>
    /// 设置玩家损坏动画
    /// </summary>
    /// <param name="_value">伤害值</param>
    public void SetAttackPlayerAnim(int _value)
    {
        // Shows the damage popup, applies the damage, then records the best combo before resetting
        // the current combo to zero.
        m_HurtNumAttackPlayer.SetHurtValue("-" + _value.ToString());
        ChangePlayerAllDef(_value);

        // Only a streak that ends in damage is compared here, so a streak still running at level
        // end is never stored as the best combo.
        if (n_playerLastContinuousattacksNum < n_PlayerContinuousattacksNum)
        {
            n_playerLastContinuousattacksNum = n_PlayerContinuousattacksNum;
            m_Last_Continuousattacks_Label.text = n_playerLastContinuousattacksNum.ToString();
        }
        SetPlayerContinuousattacksNum(0);
    }
    /// <summary>
    /// 获得金币
    /// </summary>
    /// <param name="_addValue"></param>
    public void AddGold(int _addValue)
    {
        n_AddGoldInt += _addValue;
        m_Gold_Label.text = n_AddGoldInt.ToString();
        // After LevelOver, the first gold gain clears the flag and invokes the success delegate.
        // SetKillBossSuccessCallFun must have set a non-null delegate, or this call throws
        // NullReferenceException.
        if (n_isLevelOver)
        {
            n_isLevelOver = false;
            print("n_isLevelOver");
            m_KillBossSuccessAppDelegate();
        }
    }

    /// <summary>
    /// 获得卡牌
    /// </summary>
    /// <param name="_cardId"></param>
    public void AddCard(int _cardId)
    {
        // Id 1 counts monster cards, capped at 9, so a tenth id-1 card leaves the count at 9. Id 3
        // counts boss cards with no cap. Any other id only refreshes the label.
        if (_cardId == 1 && n_CardNumForMonst < 9)
        {
            n_CardNumForMonst++;
        }
        else if (_cardId == 3)
        {
            n_CardNumForBoss++;
        }
        m_CardNumLabel.text = (n_CardNumForMonst + n_CardNumForBoss).ToString();
    }
    /// <summary>
    /// 炸弹扣血
    /// </summary>
    public void BombAttackAnim()
    {
        // Damage is 20% of max HP, truncated. Example: max 1234 gives 246. It goes through
        // SetAttackPlayerAnim, so a bomb also ends the combo.
        int n_playerAllHP_T = Int32.Parse(DBManager.Decrypt(n_playerAllHP));
        int n_Attack = (int)(n_playerAllHP_T * 0.2);
        SetAttackPlayerAnim(n_Attack);
    }

    /// <summary>
    /// 设置连击信息
    /// </summary>
    /// <param name="_value">连击次数</param>
    public void SetPlayerContinuousattacksNum(int _value)
    {
        Debug.Log("Set ContinuousattacksNum = " + _value);
        n_PlayerContinuousattacksNum = _value;
        m_Continuousattacks_Label.text = n_PlayerContinuousattacksNum.ToString();
        // Multiples of 100 use m_LianjiFont100, and 0 counts as one. So the reset to 0 after
        // damage also switches to that font.
        if (n_PlayerContinuousattacksNum % 100 == 0)
        {
            m_Continuousattacks_Label.font = m_LianjiFont100;
        }
        else
        {
            m_Continuousattacks_Label.font = m_LianjiFont;
        }
    }
    /// <summary>
    /// 得到连击信息
    /// </summary>
    /// <returns>连击次数</returns>
    public int GetPlayerContinuousattacksNum()
    {
        return n_PlayerContinuousattacksNum;
    }

    /// <summary>
    /// 设置关卡名
    /// </summary>
    /// <param name="_name">关卡名</param>
    private void SetLevelName(string _name)
    {
        m_LevelNameLabel.text = _name;
    }

    /// <summary>
    /// 初始化关卡信息
    /// </summary>
    public void InitLevelInfo()
    {
        // Builds chapter, dash, obstacle index, then appends the big obstacle name with no
        // separator. Example: chapter 2, index 5, name N gives "2-5N".
        string strLevelName = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentChapter()
            + "-" + script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetIdToIndex(
                script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId());
        strLevelName += script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrBigObstacleInfo().m_name;
        SetLevelName(strLevelName);
    }

    /// <summary>
    /// Hides the labels until StartFight and rolls max HP between F_getAllDefMin and
    /// F_getAllDefMax. The roll is stored as text and later parsed with Int32.Parse, so it must be
    /// a whole number. Current HP starts full. All HP methods depend on this having run first.
    /// </summary>
    public void ResetPanel()
    {
        m_Zongshanhai_Label.enabled = false;
        m_Gold_Label.enabled = false;
        m_PlayerHP_Label.enabled = false;
        m_Continuousattacks_Label.enabled = false;
        m_Last_Continuousattacks_Label.enabled = false;
        m_LevelNameLabel.enabled = false;
        m_CardNumLabel.enabled = false;

        n_playerAllHP = DBManager.Encrypt(UnityEngine.Random.Range(
            script_DBManager.m_PlayerDB.F_getAllDefMin(),
            script_DBManager.m_PlayerDB.F_getAllDefMax()).ToString());
        n_playerCurrHP = n_playerAllHP;
        // Zero damage only refreshes the bar and the "current/max" label from the new values.
        ChangePlayerAllDef(0);
        m_ObjProp00.SetActive(false);
        m_ObjProp01.SetActive(false);
        m_ObjProp02.SetActive(false);
        m_baihuSprite.enabled = false;
        m_xunwuSprite.enabled = false;
        m_baihuSprite.transform.parent.gameObject.SetActive(false);
        m_xunwuSprite.transform.parent.gameObject.SetActive(false);
        n_isUseQinglongSkill = false;
        OnHpLessWarn();
    }

    /// <summary>
    /// Re-enables only the labels that ResetPanel hid; prop objects stay as ActiveProp left them.
    /// </summary>
    public void StartFight()
    {
        m_Zongshanhai_Label.enabled = true;
        m_Gold_Label.enabled = true;
        m_PlayerHP_Label.enabled = true;
        m_Continuousattacks_Label.enabled = true;
        m_Last_Continuousattacks_Label.enabled = true;
        m_LevelNameLabel.enabled = true;
        m_CardNumLabel.enabled = true;

    }

    /// <summary>
    /// 玩家掉血
    /// </summary>
    /// <param name="_value">掉血数</param>
    private void ChangePlayerAllDef(int _value)
    {
        // Subtracts the damage, clamps at 0, re-encrypts, then updates the bar and label. Example:
        // current 100, max 400, damage 150 gives 0, label "0/400", and the fail delegate is
        // invoked. The fail delegate is invoked on every call that ends at 0 or below, and it must
        // be non-null then. A negative value raises HP with no cap.
        int n_playerCurrHP_T = Int32.Parse(DBManager.Decrypt(n_playerCurrHP));
        int n_playerAllHP_T = Int32.Parse(DBManager.Decrypt(n_playerAllHP));
        n_playerCurrHP_T -= _value;
        if (n_playerCurrHP_T < 0)
        {
            n_playerCurrHP_T = 0;
        }
        n_playerCurrHP = DBManager.Encrypt(n_playerCurrHP_T.ToString());
        SetHpBarValue(n_playerCurrHP_T, n_playerAllHP_T);
        m_PlayerHP_Label.text = n_playerCurrHP_T.ToString() + "/" + n_playerAllHP_T.ToString();
        if (n_playerCurrHP_T <= 0)
        {
            m_KillBossFailAppDelegate();
        }
        OnHpLessWarn();
    }

    /// <summary>
    /// 设置血条目标值并开始同步
    /// </summary>
    private void SetHpBarValue(int _n_playerCurrHP, int _n_playerAllHP)
    {
        // Example: 100 of 400 gives 0.25.
        targetValue = (float)_n_playerCurrHP / (float)_n_playerAllHP;
        // Only the cover sprite's fillAmount is tweened over 0.3 s; the two sliders follow it
        // through SynchronousHp.
        TweenFillValue.Begin(cover_m_palyer_hp_bar.gameObject, 0.3f, targetValue);
        if (_n_playerCurrHP <= 0)
        {
            m_palyer_hp_bar.sliderValue = 0f;
            shine_palyer_hp_bar.sliderValue = 0f;
        }
        // Each call starts a new polling coroutine. StopAllCoroutines in SynchronousHp ends every
        // coroutine on this component, including ones started by earlier calls.
        StartCoroutine(SynchronousHp(0.01f));
    }

    /// <summary>
    /// Polls every waitTime seconds. The main slider sits 0.04 above the cover fill and snaps to 1
    /// once the fill reaches 0.96. The shine slider sits 0.05 above the main slider. Example: fill
    /// 0.5 gives main 0.54 and shine 0.59.
    /// </summary>
    private IEnumerator SynchronousHp(float waitTime)
    {
        while (true)
        {
            yield return new WaitForSeconds(waitTime);
            if (cover_m_palyer_hp_bar.fillAmount >= 0.96f)
            {
                m_palyer_hp_bar.sliderValue = 1f;
            }
            else
            {
                m_palyer_hp_bar.sliderValue = cover_m_palyer_hp_bar.fillAmount + 0.04f;
            }
            shine_palyer_hp_bar.sliderValue = m_palyer_hp_bar.sliderValue + 0.05f;

            int n_playerCurrHP_T = Int32.Parse(DBManager.Decrypt(n_playerCurrHP));
            int n_playerAllHP_T = Int32.Parse(DBManager.Decrypt(n_playerAllHP));
            UISlicedSprite shineBar = shine_palyer_hp_bar.GetComponentInChildren<UISlicedSprite>();
            // Low HP means below a third of max by integer division, and above zero. Example: max
            // 400 gives threshold 133, so 132 is low and 133 is not.
            if (n_playerCurrHP_T < (n_playerAllHP_T / 3) && n_playerCurrHP_T > 0)
            {
                shineBar.alpha = 1f;
                shineBar.enabled = true;
                m_palyer_hp_bar.foreground.GetComponent<UISlicedSprite>().spriteName = "HP_Bar";
                cover_m_palyer_hp_bar.spriteName = "HP_Bar";
            }
            else
            {
                shineBar.alpha = 0f;
                shineBar.enabled = false;
                m_palyer_hp_bar.foreground.GetComponent<UISlicedSprite>().spriteName = "HP_Bar_Nomal";
                cover_m_palyer_hp_bar.spriteName = "HP_Bar_Nomal";
            }
            // Zeroes both sliders near empty, so the added offsets don't leave a visible sliver.
            if (cover_m_palyer_hp_bar.fillAmount <= 0.04f)
            {
                m_palyer_hp_bar.sliderValue = 0f;
                shine_palyer_hp_bar.sliderValue = 0f;
            }
            // Exact float comparison: polling ends only when the tween's fill equals targetValue
            // exactly.
            if (cover_m_palyer_hp_bar.fillAmount == targetValue)
            {
                StopAllCoroutines();
            }
        }
    }

    /// <summary>
    /// Looks up the FrameShine and HP_ShineBar children by name on every call, so renaming them
    /// breaks this method. It uses the same low-HP rule as SynchronousHp. The off branch uses
    /// FrameShine and its TweenAlpha without null checks, so both components must exist.
    /// </summary>
    private void OnHpLessWarn()
    {
        Transform FrameShineTH = m_palyer_hp_bar.transform.FindChild("FrameShine");
        TweenAlpha FrameShineTA = FrameShineTH.GetComponent<TweenAlpha>();
        UISprite FrameShine = FrameShineTH.GetComponent<UISprite>();

        Transform HP_ShineBarTH = m_palyer_hp_bar.transform.FindChild("HP_ShineBar");
        UISlicedSprite HP_ShineBar = HP_ShineBarTH.GetComponentInChildren<UISlicedSprite>();
        TweenAlpha HP_ShineBarTA = HP_ShineBarTH.GetComponentInChildren<TweenAlpha>();

        int n_playerCurrHP_T = Int32.Parse(DBManager.Decrypt(n_playerCurrHP));
        int n_playerAllHP_T = Int32.Parse(DBManager.Decrypt(n_playerAllHP));
        if (n_playerCurrHP_T < (n_playerAllHP_T / 3) && n_playerCurrHP_T > 0)
        {
            Debug.LogWarning("Openning HpWarnning!");
            if (FrameShineTA != null)
            {
                FrameShineTA.enabled = true;
            }
            if (FrameShine != null)
            {
                FrameShine.enabled = true;
            }
            if (HP_ShineBarTA != null)
            {
                HP_ShineBarTA.enabled = true;
            }
            if (HP_ShineBar != null)
            {
                HP_ShineBar.enabled = true;
            }
        }
        else
        {
            FrameShine.enabled = false;
            if (HP_ShineBar != null)
            {
                HP_ShineBar.alpha = 0;
                HP_ShineBar.enabled = false;
            }
            FrameShineTA.enabled = false;
            if (HP_ShineBarTA != null)
            {
                HP_ShineBarTA.enabled = false;
            }
        }
    }

    #region 道具点击事件

    /// <summary>
    /// Uses are ignored once they reach zero. Each accepted use sends useBaihuEffect to the parent,
    /// and by default SendMessage logs an error if no parent component has that method.
    /// </summary>
    private void UseBaihuProp_click()
    {
        if (n_usebaihuNum <= 0)
        {
            return;
        }
        n_usebaihuNum--;
        this.m_baihuNumLabel.text = this.n_usebaihuNum.ToString();
        this.transform.parent.SendMessage("useBaihuEffect");
    }

    private void UseXunwuProp_click()
    {
        if (n_usexunwuNum <= 0)
        {
            return;
        }
        n_usexunwuNum--;
        m_xunwuNumLabel.text = this.n_usexunwuNum.ToString();
        // The parent needs a method with exactly this name; it does not match the counter's name.
        this.transform.parent.SendMessage("useXuanwuEffect");

    }

    #endregion

    /// <summary>
    /// 设置击杀失败回调方法
    /// </summary>
    /// <param name="_nAppDelegate"></param>
    public void SetKillBossFailCallFun(CustomDelegate.AppDelegate _nAppDelegate = null)
    {
        m_KillBossFailAppDelegate = _nAppDelegate;
    }

    /// <summary>
    /// 设置击杀成功回调方法
    /// </summary>
    /// <param name="_nAppDelegate"></param>
    public void SetKillBossSuccessCallFun(CustomDelegate.AppDelegate _nAppDelegate = null)
    {
        m_KillBossSuccessAppDelegate = _nAppDelegate;
    }

    /// <summary>
    /// Copies the encrypted max straight into current, restoring full HP without a heal popup.
    /// </summary>
    public void RenewHp()
    {
        n_playerCurrHP = n_playerAllHP;
        ChangePlayerAllDef(0);
    }

    /// <summary>
    /// 获取标题
    /// </summary>
    /// <returns></returns>
    public string GetTitle()
    {
        return m_LevelNameLabel.text;
    }

    /// <summary>
    /// 关卡总金币数
    /// </summary>
    /// <returns></returns>
    public int GetGold()
    {
        return n_AddGoldInt;
    }

    /// <summary>
    /// 获得小怪卡牌数
    /// </summary>
    /// <returns></returns>
    public int GetCardNumForMonst()
    {
        return n_CardNumForMonst;
    }

    /// <summary>
    /// 获得boss卡牌数
    /// </summary>
    /// <returns></returns>
    public int GetCardNumForBoss()
    {
        return n_CardNumForBoss;
    }

    /// <summary>
    /// 获取关卡评星分数
    /// </summary>
    /// <returns></returns>
    public int GetStarScore()
    {
        int n_playerCurrHP_T = Int32.Parse(DBManager.Decrypt(n_playerCurrHP));
        Debug.LogWarning("n_playerCurrHP_T = " + n_playerCurrHP_T);
        Debug.LogWarning("n_zongshanhai_value = " + n_zongshanhai_value);
        Debug.LogWarning("n_playerLastContinuousattacksNum = " + n_playerLastContinuousattacksNum);
        return n_zongshanhai_value;
    }

    /// <summary>
    /// Arms the level-over flag; see n_isLevelOver.
    /// </summary>
    public void LevelOver()
    {
        n_isLevelOver = true;
    }

    /// <summary>
    /// First clears the prop list and resets the default effect to knife, so an empty string leaves
    /// no props active. Each comma-separated id is then applied, and ids not listed below are
    /// ignored. Int32.Parse runs per token, so an empty token such as one after a trailing comma
    /// throws FormatException. When several effect ids appear, the last one wins.
    /// </summary>
    public void ActiveProp(string _str)
    {
        Debug.LogError("ActiveProp______:" + _str);
        script_DBManager.m_StoryObstacleDB.ClearPropList();
        script_DBManager.m_PlayerDB.F_SetDefaultEffectType(GameSoundManager.EM_FightEff.knife);
        if (_str.Length == 0)
        {
            return;
        }
        string[] props = _str.Split(',');
        foreach (string _propid in props)
        {
            if (Int32.Parse(_propid) == 89027)
            {
                m_ObjProp02.SetActive(true);
                script_DBManager.m_StoryObstacleDB.SetUseProp(1);
            }
            else if (Int32.Parse(_propid) == 89028)
            {
                m_ObjProp01.SetActive(true);
                script_DBManager.m_StoryObstacleDB.SetUseProp(2);
            }
            else if (Int32.Parse(_propid) == 89031)
            {
                m_ObjProp00.SetActive(true);
                m_xunwuSprite.enabled = true;
                m_xunwuSprite.transform.parent.gameObject.SetActive(true);
                // Activating this prop resets its uses to 3 and shows the count.
                n_usexunwuNum = 3;
                m_xunwuNumLabel.text = n_usexunwuNum.ToString();

            }
            else if (Int32.Parse(_propid) == 89030)
            {

                m_baihuSprite.enabled = true;
                n_usebaihuNum = 3;
                m_baihuNumLabel.text = n_usebaihuNum.ToString();
                m_baihuSprite.transform.parent.gameObject.SetActive(true);
            }
            else if (Int32.Parse(_propid) == 89029)
            {
                // Only sets the flag read back through IsUseQinglongSkill.
                n_isUseQinglongSkill = true;
            }
            else if (Int32.Parse(_propid) == 89024)
            {
                script_DBManager.m_PlayerDB.F_SetDefaultEffectType(GameSoundManager.EM_FightEff.ice);
            }
            else if (Int32.Parse(_propid) == 89025)
            {
                script_DBManager.m_PlayerDB.F_SetDefaultEffectType(GameSoundManager.EM_FightEff.mine);
            }
            else if (Int32.Parse(_propid) == 89026)
            {
                script_DBManager.m_PlayerDB.F_SetDefaultEffectType(GameSoundManager.EM_FightEff.fire);
            }
        }
    }

    public bool IsUseQinglongSkill()
    {
        return n_isUseQinglongSkill;
    }

    /// <summary>
    /// Heals 20% of max HP, truncated, capped at max. The popup shows the uncapped amount. Example:
    /// max 400, current 350 shows "+80" but HP becomes 400. OnHpLessWarn is not called here, though
    /// SynchronousHp still updates the shine bar and bar sprites.
    /// </summary>
    public void AddDefenseToPlayer()
    {
        int n_playerCurrHP_T = Int32.Parse(DBManager.Decrypt(n_playerCurrHP));
        int n_playerAllHP_T = Int32.Parse(DBManager.Decrypt(n_playerAllHP));
        int n_AttackAdd = (int)(n_playerAllHP_T * 0.2f);
        m_HurtNumAttackPlayer.SetHurtValue("+" + n_AttackAdd.ToString());
        n_playerCurrHP_T += n_AttackAdd;
        if (n_playerCurrHP_T > n_playerAllHP_T)
        {
            n_playerCurrHP_T = n_playerAllHP_T;
        }
        n_playerCurrHP = DBManager.Encrypt(n_playerCurrHP_T.ToString());
        SetHpBarValue(n_playerCurrHP_T, n_playerAllHP_T);
        m_PlayerHP_Label.text = n_playerCurrHP_T.ToString() + "/" + n_playerAllHP_T.ToString();
    }

    public void SetUseDoubleScoreProp()
    {
        // Stores the level time plus 5 s, truncated to an int; read by SetAttackScoreAnim.
        nDoubleScoreTimer = (int)(Time.timeSinceLevelLoad + 5);
    }

    public int GetPlayerCurrHP()
    {
        int n_playerCurrHP_T = Int32.Parse(DBManager.Decrypt(n_playerCurrHP));
        return n_playerCurrHP_T;
    }
}
