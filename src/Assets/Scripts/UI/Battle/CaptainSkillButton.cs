/*
 * Drives one captain's skill button in battle, through a cycle of locked, cooling down, ready and
 * releasing. Init grays the icon and starts a cooldown fill tween, either after a short wait or
 * once the captain's unit appears on team 0. When the tween ends, EndedCDFill does one of two
 * things: it lets the player click, or it queues the button in the static skillCache, which every
 * button's Update drains one at a time. A click hides team-0 units and shows a shared effect.
 * About 1.8 s later OnNotifyAI removes the effect, restarts the cooldown and has the matching unit
 * use its skill.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CaptainSkillButton : MonoBehaviour {

    public UISprite icon;
    public UIFilledSprite cdSprite;
    public UISprite starsFrame;
    public UISprite statusTab;
    public UISprite activeSprite;
    private GameObject light;
    public BoxCollider mCollider;
    public UISprite skillReleasing;
    public GameObject guideFiniger;
    public GameObject skillEffectPrefab;
    /// <summary>
    /// Shared by all buttons. While it is non-null, OnClick does nothing and Update fires no queued
    /// skill, so only one release plays at a time.
    /// </summary>
    public static GameObject effectInstance;

    BattleDB.Battler data;
    SkillConfigDB.SkillData skillData;
    bool pvp = false;
    /// <summary>
    /// Static queue of ready buttons that fire without a player tap. Any button's Update takes from
    /// the front.
    /// </summary>
    public static List<CaptainSkillButton> skillCache = new List<CaptainSkillButton>();

    public void Init(BattleDB.Battler data, bool pvp,float wait = 0.2f)
    {
        this.data = data;
        this.pvp = pvp;
        print("skill id =" + data.captainSkillID);
        
        light = BattleUI.getInstance().light;
        light.SetActive(true);
        skillData = DBManager.getInstance().m_ConfigDB.m_skillConfig.F_GetSkillData(data.captainSkillID);

        print("skill name =" + DBManager.getInstance().F_GetStrById(skillData.m_strNameID));

		DBManager.getInstance().GetComponent<AtlasManager>().F_ChangeCardAtlas(icon.gameObject, data.icon, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);

        icon.atlas.spriteMaterial.shader = Shader.Find("Unlit/Transparent ColorCorrectionCurvesSimple");
        icon.atlas.spriteMaterial.SetTexture("_RgbTex", Resources.Load("Shader/Texture/grayscale ramp") as Texture);

		DBManager.getInstance().GetComponent<AtlasManager>().F_ChangeCardAtlas(cdSprite.gameObject, data.icon, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, true, false);
        cdSprite.enabled = false;
        starsFrame.spriteName = "Frame_" + data.star;


        // An index above 9 means the unit is not on the field yet. Such a button shows "no_enter",
        // keeps its collider off, and waits in OnMyEnterEvennt instead of starting the cooldown.
        statusTab.enabled = data.index <= 9 ? false : true;
        statusTab.spriteName = "no_enter";

        if (data.index <=9 )
        {
            Invoke("StartCDFill",wait);
        }
        else
        {
            mCollider.enabled = false;
            StartCoroutine("OnMyEnterEvennt", wait);
        }
    }
	
	/// <summary>
	/// Every wait seconds, scans team 0 for an object whose DataKey equals this battler's index. On
	/// a match it stops coroutines, so the loop ends at its next yield, and the cooldown starts
	/// after another wait.
	/// </summary>
	private IEnumerator OnMyEnterEvennt(float wait)
	{
		while (true)
		{
			yield return new WaitForSeconds(wait);
			
			List<BattleManager.MonstObjStruct> myList = new List<BattleManager.MonstObjStruct>();
			myList = BattleUI.getInstance().transform.parent.GetComponentInChildren<BattleManager>().GetMObjListByTeamid(0);
			if (myList != null && myList.Count > 0)
			{
				for (int i = 0; i < myList.Count; i++)
				{
					if (myList[i].nObj != null && myList[i].nObj.DataKey == data.index)
					{
						StopAllCoroutines();

						Invoke("StartCDFill",wait);
					}
				}
			}
		}
	}
	
    /// <summary>
    /// Grays and locks the button, then tweens the fill from 0 to 1 over m_CdTimer seconds. The
    /// tween calls EndedCDFill on this object by name when it finishes.
    /// </summary>
    void StartCDFill()
    {
        activeSprite.enabled = false;
        cdSprite.enabled = true;
        mCollider.enabled = false;

        statusTab.enabled = false;

        icon.atlas.spriteMaterial.shader = Shader.Find("Unlit/Transparent ColorCorrectionCurvesSimple");
        icon.atlas.spriteMaterial.SetTexture("_RgbTex", Resources.Load("Shader/Texture/grayscale ramp") as Texture);

        TweenFillValue fill = TweenFillValue.Begin(cdSprite.gameObject, skillData.m_CdTimer, 1f);
        fill.from = 0f;
        fill.callWhenFinished = "EndedCDFill";
        fill.eventReceiver = gameObject;

        light.SetActive(true);
        guideFiniger.SetActive(false);
    }
    void EndedCDFill()
    {
        // In PVE the button becomes clickable, and the guide finger appears on obstacles 1 and 2.
        // In PVP it is instead queued once for automatic release.
        if (pvp == false)
        {
			mCollider.enabled = true;

			int id = DBManager.getInstance().m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId();
            if (id == 1 || id == 2)
            {
                guideFiniger.SetActive(true);
            }
        }
        else
        { 
            if(skillCache != null && !skillCache.Contains(this))
                skillCache.Add(this);
        }

        // At X2 speed, PVE buttons are also queued and their collider stays off, so skills fire by
        // themselves through Update.
        if (BattleUI.getInstance().speedIcon.spriteName == "X2") 
        {
			if(pvp == false)
				skillCache.Add(this);
            mCollider.enabled = false;
        }

        activeSprite.enabled = true;
        cdSprite.enabled = false;

        statusTab.enabled = false;

        icon.atlas.spriteMaterial.shader = Shader.Find("Unlit/Transparent Colored");

        light.SetActive(false);
    }
    /// <summary>
    /// Disabling the tween means it never reaches EndedCDFill, so a dead captain's button cannot
    /// become ready.
    /// </summary>
    void StopCDFill()
    {
        TweenFillValue fill = cdSprite.GetComponent<TweenFillValue>();
        if (fill != null)
        {
            fill.enabled = false;
        }
    }

    public void SetCaptainDead()
    {
        print("F_Invoke<SetCaptainDead>______________________");
        StopCDFill();
        mCollider.enabled = false;
        cdSprite.enabled = false;

        icon.atlas.spriteMaterial.shader = Shader.Find("Unlit/Transparent ColorCorrectionCurvesSimple");
        icon.atlas.spriteMaterial.SetTexture("_RgbTex", Resources.Load("Shader/Texture/grayscale ramp") as Texture);

        light.SetActive(true);
        statusTab.spriteName = "dead";
        statusTab.enabled = true;
        activeSprite.enabled = false;
    }

    /// <summary>
    /// Freezes every team-0 unit until OnNotifyAI re-enables them. For example, if another button's
    /// effect is still alive, only the sprites change and no skill is scheduled.
    /// </summary>
    void OnClick()
    {
        skillReleasing.enabled = true;

        activeSprite.enabled = false;

        List<BattleManager.MonstObjStruct> myList = new List<BattleManager.MonstObjStruct>();
        myList = BattleUI.getInstance().transform.parent.GetComponentInChildren<BattleManager>().GetMObjListByTeamid(0);
        if (myList != null && myList.Count > 0)
        {
            for (int i = 0; i < myList.Count; i++)
            {
                if (myList[i].nObj != null)
                {
                    myList[i].nObj.enabled = false;
                }
            }
        }
      
        print(data.name +" say : OnClick");

        if (effectInstance == null)
        {
            effectInstance = InstantiateTool.InstantiateByPrefab(skillEffectPrefab, BattleUI.getInstance().transform, Vector3.one, Vector3.zero, false);

            BattleUI.getInstance().skillBtnRefuser.enabled = true;
			DBManager.getInstance().GetComponent<AtlasManager>().F_ChangeCardAtlas(effectInstance.GetComponent<CaptainSkillManager>().role.gameObject, data.icon, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite, false, false);
			effectInstance.GetComponent<CaptainSkillManager>().nameLabel.text = DBManager.getInstance().F_GetStrById(skillData.m_strNameID);
            // After 1.8 s, OnNotifyAI runs with this object as owner. That is the only path that
            // clears effectInstance and fires the skill.
            DelayAction.create(1.8f, this.gameObject, new DelayBehaviour.Do(OnNotifyAI), true);
        }
    }

    public void InvokeClick()
    {
        OnClick();
    }

    void OnNotifyAI(DelayAction d)
    {
        skillReleasing.enabled = false;
        if (effectInstance != null)
        {
            Destroy(effectInstance);
        }

        BattleUI.getInstance().skillBtnRefuser.enabled = false;
        // Restarting the cooldown here means a released skill goes back to the locked, cooling
        // state right away.
        StartCDFill();
       
        List<BattleManager.MonstObjStruct> myList = new List<BattleManager.MonstObjStruct>();
        myList = BattleUI.getInstance().transform.parent.GetComponentInChildren<BattleManager>().GetMObjListByTeamid(0);
        if(myList != null && myList.Count > 0)
        {
            for (int i = 0; i < myList.Count; i++)
            {
                if (myList[i].nObj != null)
                {
                    myList[i].nObj.enabled = true;
                    // Only the unit whose DataKey matches this battler's index uses the captain
                    // skill; all the others are simply unfrozen.
                    if (myList[i].nObj.DataKey == data.index)
                    {
                        myList[i].nObj.UseCaptainSkill();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Every button instance runs this check. For example, with two queued buttons, the first one
    /// fires, and the second waits until the effect created by the first is destroyed.
    /// </summary>
    void Update()
    {
        if( skillCache != null && skillCache.Count > 0)
        {
            if (pvp == true || BattleUI.getInstance().speedIcon.spriteName == "X2")
            {
                if (effectInstance == null)
                {
                    for (int i = 0; i < skillCache.Count; i++)
                    {
                        Debug.Log("skillCache[" + i + "].name = " + skillCache[i].data.name);
                    }
                    skillCache[0].InvokeClick();
                    skillCache.RemoveAt(0);
                }
            }
        }
    }
}
