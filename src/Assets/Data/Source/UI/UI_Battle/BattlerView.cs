/*
 * Drives the on-screen view of one battler: its portrait, HP and SP bars, and the sprite-animation
 * effects for attacks, hits, cures, deaths and skills. Init binds the view to a BattleDB record
 * chosen by camp (0 reads the player list, any other value the enemy list) and must run before the
 * effect methods, which all read that record. Effects are instantiated from prefabs, played with
 * NSpriteAnimation and tweens, and removed by finish callbacks that destroy the spawned root.
 * Caller delegates travel as messages stored on those animation, tween or delay objects and fire
 * when the effect ends. For a PVP enemy captain, a coroutine waits for the matching monster object
 * and then triggers its captain skill again after every cooldown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BattlerView : DataStorageMonoBehaviour
{
    /// <summary>
    /// Portrait sprite. Its parent holds the "Gethit" TweenSequence, and the dying effect fades and
    /// turns this object.
    /// </summary>
    public GameObject battlerIcon;
    public UIFilledSprite hpSlot;
    public UIFilledSprite spSlot;
    public UISprite slotFrame;
    public UISprite jobSprite;
    public UISprite cloud;
    public UIAtlas[] cloudAtlas;
    public Transform countLayer;
    public Transform bubbleLayer;
    public GameObject attackObject;
    public GameObject gethitObject;
    public GameObject cureObject;
    public GameObject dyingObject;
    public GameObject ordCountPrefab;
    public GameObject hurtCountPrefab;
    public GameObject cureCountPrefab;
    public GameObject skillBorderPrefab;
    /// <summary>
    /// Each entry is used twice by ShowSkillFullAffect: as the suffix of the prefab path and as the
    /// name of the animation to play.
    /// </summary>
    public  List<string> SkillIDGroup;
    /// <summary>
    /// Looked up in Start; stays null if the parent has no sequence named "Gethit".
    /// </summary>
    private 	TweenSequence gethitAction;
    private AtlasManager atlasManager;
    private DBManager dataManager;
    private int cardID;
    private int camp;
    private BattleDB.Battler data;
    private SkillConfigDB.SkillData skillData;
    /// <summary>
    /// Written by every ShowOrdinaryAttackEffect call and read when a ranged projectile lands, so
    /// overlapping ranged attacks place their hit effects at the most recent target.
    /// </summary>
    private Vector3 target;
    private GameObject dyingInstance;
    /// <summary>
    /// Guards ShowSkillReleaseEffect: a new shine is created only once the previous instance has
    /// been destroyed and Unity's null check reports it gone.
    /// </summary>
    private GameObject skillRelaseInstance;
    /// <summary>
    /// Projectile speed in local units per second; flight time is distance / speed, so a 750-unit
    /// shot at 1500 takes 0.5 s.
    /// </summary>
    public float skillFlySpeed = 1500;
    public float offectAdjust = 20;
    /// <summary>
    /// Length of the last skill animation played with index 0; later index &gt; 0 calls to
    /// ShowSkillAffect wait this long. Starts at 0.1 s.
    /// </summary>
    private float skill_duration = 0.1f;
    /// <summary>
    /// Set while the component is disabled; most effect methods and OnSkillFinished return at once
    /// when it is true.
    /// </summary>
    private bool stopAllInvoke = false;
    /// <summary>
    /// Borders that ShowSkillAffect and ShowCureEffect create; OnDisable destroys any that still
    /// exist.
    /// </summary>
    private List<GameObject> tmpBorderList = new List<GameObject>();
    public BattleDB.Battler getData
    {
        get { return data; }
    }

    // Use this for initialization
    void Start()
    {
		// If several sequences are named "Gethit", the last one found wins.
		TweenSequence[] m_TmpAcGroup = battlerIcon.transform.parent.GetComponents<TweenSequence>();
		for(int i=0;i<m_TmpAcGroup.Length;i++){
			if(m_TmpAcGroup[i].myName.Equals("Gethit")){
				gethitAction = m_TmpAcGroup[i];
			}
		}
        // The same lookups appear in Init, because Init can be called before Start has run.
        if (atlasManager == null)
        {
            atlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        }
        if (dataManager == null)
        {
            dataManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
    }

    public void Init(int cardID, int camp, int dataKey, bool _isboss = false)
    {
        if (atlasManager == null)
        {
            atlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        }
        if (dataManager == null)
        {
            dataManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        this.cardID = cardID;
        this.camp = camp;
        // dataKey indexes the player list for camp 0 and the enemy list otherwise; the chosen
        // record feeds the bars, the job icon and every effect.
        data = camp == 0 ? dataManager.m_BattleDB.myPlayerData[dataKey] : dataManager.m_BattleDB.myEnemyData[dataKey];
        hpSlot.spriteName = camp == 0 ? "hp1" : "hp2";
        slotFrame.spriteName = camp == 0 ? "f1" : "f2";
        spSlot.fillAmount = 0;
        jobSprite.spriteName = data.job.ToString();
        // Bosses get their HP bar moved below the portrait and drawn at twice the size.
        if (_isboss)
        {
        	hpSlot.transform.parent.localPosition = new Vector3(0f,-190f,0f);
        	hpSlot.transform.parent.localScale = new Vector3(2f,2f,1f);
        }
        ShowBattlerIcon(_isboss);
        OnPVPEnemyCaptainSkill();
    }

    private void ShowBattlerIcon(bool _isboss)
    {
        // Boss portraits load the Background image type and all others the Monster type.
        atlasManager.F_ChangeCardAtlas(battlerIcon, atlasManager.GetPicPathByCardId(cardID),
        _isboss ? AtlasManager.ImageType.Background : AtlasManager.ImageType.Monster,
        AtlasManager.SpriteType.FilledSprite, false, false);
        battlerIcon.GetComponent<UISprite>().enabled = true;
        battlerIcon.GetComponent<UISprite>().MakePixelPerfect();
        cloud.atlas = camp == 1 ? cloudAtlas[1] : cloudAtlas[1];
    }

    //Only On Pvp Eeemy Player's Captain
    private void OnPVPEnemyCaptainSkill()
    {
        // Runs only in PVP mode, for an enemy-side (camp 1) battler flagged oppCaptain that has a
        // captain skill id above 0.
        if (DBManager.getInstance().m_BattleDB.battleMode == "PVP" && data.captainSkillID > 0 && camp == 1 && data.oppCaptain)
        {
            skillData = DBManager.getInstance().m_ConfigDB.m_skillConfig.F_GetSkillData(data.captainSkillID);
            // Started by name and polls every 0.1 s until the battler's monster object appears.
            StartCoroutine("OnMyEnterEvennt", 0.1f);
        }
    }

    /// <summary>
    /// Each pass asks the BattleManager for team 1 and looks for an object whose DataKey equals
    /// data.index. On a match it stops every coroutine on this view, which ends this loop, and
    /// schedules StartCaptainCD after wait * 50 seconds, i.e. 5 s for the 0.1 s interval.
    /// </summary>
    IEnumerator OnMyEnterEvennt(float wait)
    {
        while (true)
        {
            yield return new WaitForSeconds(wait);
            List<BattleManager.MonstObjStruct> myList = new List<BattleManager.MonstObjStruct>();
            myList = BattleUI.getInstance().transform.parent.GetComponentInChildren<BattleManager>().GetMObjListByTeamid(1);
            if (myList != null && myList.Count > 0)
            {
                for (int i = 0; i < myList.Count; i++)
                {
                    if (myList[i].nObj != null && myList[i].nObj.DataKey == this.data.index)
                    {
                        StopAllCoroutines();
                        Invoke("StartCaptainCD", wait * 50);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Together with ReleaseCaptainSkill this forms an endless cycle: wait m_CdTimer seconds, fire
    /// the skill, then start the next wait.
    /// </summary>
    private void StartCaptainCD()
    {
        print(data.name + ".say: captain skill cding ______________________________");
        StartCoroutine("ReleaseCaptainSkill", (float)skillData.m_CdTimer);
    }

    IEnumerator ReleaseCaptainSkill(float wait)
    {
        yield return new WaitForSeconds(wait);
        List<BattleManager.MonstObjStruct> myList = new List<BattleManager.MonstObjStruct>();
        myList = BattleUI.getInstance().transform.parent.GetComponentInChildren<BattleManager>().GetMObjListByTeamid(1);
        if (myList != null && myList.Count > 0)
        {
            for (int i = 0; i < myList.Count; i++)
            {
                // The skill fires only while the matching monster is alive; a dead one is skipped,
                // but the cycle keeps running.
                if (myList[i].nObj != null && myList[i].nObj.DataKey == this.data.index && myList[i].nObj.GetHp() > 0)
                {
                    print(data.name + ".say: captain skill release ______________________________" + skillData.m_EffectsResourceId);
                    myList[i].nObj.UseCaptainSkill();
                }
            }
        }
        // Re-arms the cooldown whether or not the skill fired.
        StartCaptainCD();
    }

    public void SetHpSlot(int currentHP = 0)
    {
        // Fill is the fraction of maximum HP, e.g. 250 of 1000 gives 0.25. The default argument of
        // 0 empties the bar.
        hpSlot.fillAmount = (float)currentHP / data.hpMax;
    }

    public void SetSpSlot(int currentSP = 0)
    {
        // Same ratio against angerMax, e.g. 30 of 120 gives 0.25.
        spSlot.fillAmount = (float)currentSP / data.angerMax;
    }

    public void ShowOrdinaryAttackEffect(CustomDelegate.AppDelegate delegater = null, Vector3 to = default(Vector3))
    {
        if (stopAllInvoke) return;
        target = to;
        // Jobs up to 2 attack in melee (type 1). Higher jobs use racial + 1, so racial 1 gives
        // ranged type 2.
        int attackType = data.job > 2 ? data.racial + 1 : 1;
        // Melee effects sit under this battler at its own position. Ranged ones sit two levels up,
        // at the parent's position, so the projectile can travel across the layer that holds the
        // battlers.
        Transform pare = (attackType == 1 ? transform : transform.parent.parent);
        Vector3 stPos = (attackType == 1 ? transform.localPosition : transform.parent.localPosition);
        GameObject MeleeOATarget = InstantiateTool.InstantiateByPrefab(attackObject, pare, Vector3.one,stPos, false);
        NSpriteAnimation attackAnim = MeleeOATarget.GetComponentInChildren<NSpriteAnimation>();

        //fix hand position of ranged
        if (attackType > 1)
			attackAnim.transform.parent.localPosition = new Vector3(0f, -6);

        //player atk direction is bottom,enemy is top
        attackAnim.transform.parent.localPosition = camp > 0 ? attackAnim.transform.parent.localPosition : new Vector3(0, -attackAnim.transform.parent.localPosition.y, attackAnim.transform.parent.localPosition.z);
        // Player-side (camp 0) effects are mirrored to (-1, -1) for types 1 to 4. Type 5 is
        // mirrored for every camp except 0. Type 2 is also turned -90° about Z.
        switch (attackType)
        {
            case 1:
            case 3:
			case 4:
                attackAnim.transform.parent.localScale = camp > 0 ? attackAnim.transform.parent.localScale : new Vector3(-1f, -1f, 1f);
                break;
            case 5:
                attackAnim.transform.parent.localScale = (camp == 0 ? attackAnim.transform.parent.localScale : new Vector3(-1f, -1f, 1f));
                break;
            case 2:
                attackAnim.transform.localEulerAngles = new Vector3(0, 0, -90f);
                attackAnim.transform.parent.localScale = (camp > 0 ? attackAnim.transform.parent.localScale : new Vector3(-1f, -1f, 1f));
                break;
        }

		// Per-type size tweaks: type 4 shrinks to 0.9 and type 5 grows to 1.2 of the current
		// scale.
		if (attackType == 4) {
			attackAnim.transform.parent.localScale = (attackAnim.transform.parent.localScale * 0.9f);
		} else if (attackType == 5) {
			attackAnim.transform.parent.localScale = (attackAnim.transform.parent.localScale * 1.2f);
		}
		
		// The effect's default facing is up for players and down for enemies. It is rotated from
		// that direction toward the target.
		Vector3 hitDir = (camp==0?Vector3.up:Vector3.down);
        MeleeOATarget.transform.localRotation = Quaternion.FromToRotation(hitDir, (to - transform.parent.localPosition).normalized);
        // Melee lunges a third of the way toward the target. The caller's delegate fires at half
        // the animation length plus 0.1 s; 10 frames at 20 fps gives 0.5 s, so 0.35 s. The effect
        // destroys itself when the animation ends.
        if (attackType <= 1)
        {
            RunInfightingAction(gameObject, (to - transform.parent.localPosition) / 3);

            NSpriteAnimation.UIAnimation animation = attackAnim.PlayAnimation("Infighting", 1, false, 0.1f);
            animation.SetAnimationFinishedDelegate(DestroyAttackEffect);
            float duration = 1 / animation.mFps * animation.mSpriteNames.Count;

            DelayAction action = DelayAction.create(duration / 2 + 0.1f, gameObject, OnInfightingFinished, true);
            action.createMessage(delegater);
        }
        else
        {
            // Ranged lunges only a twelfth of the way. The start and end positions, flight time
            // and caller delegate are stored on the animation for OnRangedAttackEffect, and mTag
            // carries the type that picks the "Moving_" animation.
            RunInfightingAction(gameObject, (to - transform.parent.localPosition) / 12);
            NSpriteAnimation.UIAnimation animation = attackAnim.PlayAnimation("Begin_"+attackType, 1, false);
            animation.SetAnimationFinishedDelegate(OnRangedAttackEffect);
            attackAnim.createMessageArray(new object[] { stPos, to});
            float duration =(Vector3.Distance(to, stPos)/skillFlySpeed);
            attackAnim.createMessage(duration);
            attackAnim.addMessageList(delegater);
            attackAnim.mTag = attackType.ToString();
        }
    }

    /// <summary>
    /// Moves acter from its local origin to the offset over 0.2 s; StopInfightingAction then brings
    /// it back. Both steps assume the rest position is the local origin.
    /// </summary>
    private void RunInfightingAction(GameObject acter, Vector3 to)
    {
        TweenPosition action = TweenPosition.Begin(acter, 0.2f, to);
        action.from = Vector3.zero;
        action.method = UITweener.Method.EaseIn;
        action.callWhenFinished = "StopInfightingAction";
        action.eventReceiver = gameObject;
        action.createMessage(acter);
    }

    /// <summary>
    /// Returns the actor to its local origin over 0.2 s, starting from wherever the first tween
    /// left it.
    /// </summary>
    private void StopInfightingAction(UITweener t)
    {
        GameObject acter = t.getObject() as GameObject;
        TweenPosition action = TweenPosition.Begin(acter, 0.2f, Vector3.zero);
        action.from = acter.transform.localPosition;
        action.method = UITweener.Method.EaseIn;
    }

    /// <summary>
    /// Runs when the "Begin_" animation ends. It reads back the data stored in
    /// ShowOrdinaryAttackEffect (pos[0] start, pos[1] target, the float flight time), loops the
    /// moving animation and tweens the effect root from start to target. On arrival the root's
    /// OnDataStoragerDelegater calls OnRangedAttackFinished with this tween.
    /// </summary>
    private void OnRangedAttackEffect(NSpriteAnimation a, int _SkillId = 0)
    {
        Vector3[] pos = a.getVector3Array();
        float _duration = a.getFloat();

        a.PlayAnimation("Moving_" + a.mTag, 0, true);

        TweenPosition action = TweenPosition.Begin(a.transform.parent.parent.gameObject, _duration, pos[1]);
        action.from = pos[0];
        action.method = UITweener.Method.EaseIn;
        action.createMessage(a);
        action.callWhenFinished = "OnDataStoragerDelegater";
        action.eventReceiver = a.transform.parent.parent.gameObject;
        action.SetDataStoragerDelegater(OnRangedAttackFinished);
    }

    private void OnRangedAttackFinished(DataStorageMonoBehaviour d)
    {
        // Clears the stored delegate first so this handler runs only once per projectile.
        d.EmptyDataStoragerDelegater();
        UITweener t = d as UITweener;
        NSpriteAnimation a = t.getObject() as NSpriteAnimation;
        // The caller's delegate is the first list message, added by addMessageList in
        // ShowOrdinaryAttackEffect.
        CustomDelegate.AppDelegate delegater = a.getObjectByIndex(0) as CustomDelegate.AppDelegate;
        if (delegater != null)
            delegater();
        //start to destory the object

        TweenAlpha alphaAction = TweenAlpha.Begin(a.gameObject, .3f, 0);
        alphaAction.from = 1;
        alphaAction.eventReceiver = a.gameObject;
        alphaAction.callWhenFinished = "OnDataStoragerDelegater";
        a.SetDataStoragerDelegater(InvokeDestroyAttackEffect);

        // The hit effect appears at the shared target field, under the projectile tween's parent.
        GameObject gethitEffect = InstantiateTool.InstantiateByPrefab(gethitObject, t.transform.parent, Vector3.one,target, false);
        NSpriteAnimation aG = gethitEffect.GetComponentInChildren<NSpriteAnimation>();
        aG.PlayAnimation("Gethit", 1, false).SetAnimationFinishedDelegate(DestroyGethitEffect);
    }

    private void OnInfightingFinished(DelayAction d)
    {
        CustomDelegate.AppDelegate delegater = d.getObject() as CustomDelegate.AppDelegate;
        if (delegater != null)
            delegater();
    }

    /// <summary>
    /// The animation sits two levels below the instantiated prefab root, so destroying the
    /// grandparent removes the whole effect. The gethit and cure handlers do the same.
    /// </summary>
    private void DestroyAttackEffect(NSpriteAnimation a, int _SkillId = 0)
    {
        UnityEngine.Object.Destroy(a.transform.parent.parent.gameObject);
    }

    /// <summary>
    /// Adapts the data-storage callback signature to DestroyAttackEffect.
    /// </summary>
    private void InvokeDestroyAttackEffect(DataStorageMonoBehaviour d)
    {
        DestroyAttackEffect(d as NSpriteAnimation);
    }

    public void ShowGethitEffect()
    {
        if (stopAllInvoke) return;
        GameObject gethitEffect = InstantiateTool.InstantiateByPrefab(gethitObject, transform, Vector3.one, Vector3.zero, false);
        NSpriteAnimation aG = gethitEffect.GetComponentInChildren<NSpriteAnimation>();
        if (aG == null) return;
        aG.PlayAnimation("Gethit", 1, false).SetAnimationFinishedDelegate(DestroyGethitEffect);
        // Shakes the battler with the sequence found in Start.
        gethitAction.RunSequence();
    }

    private void DestroyGethitEffect(NSpriteAnimation a, int _SkillId = 0)

    {
        UnityEngine.Object.Destroy(a.transform.parent.parent.gameObject);
    }

    public void ShowCureEffect(int id = 5, int type = 1, Vector3 position = new Vector3(), int index = -1, int _width = 120, int _height = 120)
    {
        if (stopAllInvoke) return;
        // Type 1 plays on this battler. Other types play at position under the grandparent layer.
        // Each uses prefab Skill<id> and falls back to cureObject when it cannot be loaded.
        if (type == 1)
        {
            GameObject cloudPrefeb = Resources.Load("BattleView/BattleAsset/Skill" + id ) as GameObject;
            if (cloudPrefeb == null)
            {
                cloudPrefeb = cureObject;
            }
            GameObject cureEffect = InstantiateTool.InstantiateByPrefab(cloudPrefeb, transform, Vector3.one, Vector3.zero, false);
            NSpriteAnimation aA = cureEffect.GetComponentInChildren<NSpriteAnimation>();
            aA.PlayAnimation("Cure", 1, false).SetAnimationFinishedDelegate(DestroyCureEffect);
        }
        else
        {
            // id 0 forces index 1, and any index above 0 skips the effect entirely.
            if (id == 0) index = 1;
            if (index <= 0)
            {
                GameObject cloudPrefeb = Resources.Load("BattleView/BattleAsset/Skill" + id) as GameObject;
                if (cloudPrefeb == null)
                {
                    cloudPrefeb = cureObject;
                }
                GameObject gethitEnffect = null;
                // An x above 1 is used as a local position; otherwise the ByGlobal variant is
                // used.
                if (position.x > 1)
                {
                    gethitEnffect = InstantiateTool.InstantiateByPrefab(cloudPrefeb, transform.parent.parent, Vector3.one, position, false);
                }
                else
                {
                    gethitEnffect = InstantiateTool.InstantiateByPrefabByGlobal(cloudPrefeb, transform.parent.parent, Vector3.one, position, false);
                }
                NSpriteAnimation aB = gethitEnffect.GetComponentInChildren<NSpriteAnimation>();
                NSpriteAnimation.UIAnimation tmpAnimation = aB.PlayAnimation("Cure", 1, false);
                tmpAnimation.SetAnimationFinishedDelegate(DestroyCureEffect);
                // Type 2 also draws a border that is destroyed once the animation's length (frames
                // / fps) has passed.
                if (type == 2)
                {
                    GameObject border = ShowSkillBorder(position, _width, _height);
                    tmpBorderList.Add(border);
                    DelayAction action = DelayAction.create(tmpAnimation.mSpriteNames.Count * (1.0f / tmpAnimation.mFps), gameObject, DestroyBorder, true);
                    action.createMessage(border);
                }
            }
        }
    }

    private void DestroyBorder(DelayAction d)
    {
        GameObject border = d.getObject() as GameObject;
        // Unity's bool conversion skips a border already destroyed, e.g. by OnDisable.
        if ((bool)border)
        {
            UnityEngine.Object.Destroy(border);
        }
    }
    private void DestroyCureEffect(NSpriteAnimation a, int _SkillId = 0)
    {
        UnityEngine.Object.Destroy(a.transform.parent.parent.gameObject);
    }

    public void ShowHurtNumEffect(int hurtValue, bool isSkill = true)
    {
        // A zero value or a missing count layer shows nothing.
        if (countLayer == null || hurtValue == 0) return;
        GameObject wanted = isSkill ? hurtCountPrefab : ordCountPrefab;
        GameObject instance = InstantiateTool.InstantiateByPrefab(wanted, countLayer, Vector3.one, Vector3.zero, false);
        Transform root = instance.transform.FindChild("Root");
        // Damage is shown negated, so 150 displays as "-150". The prefab must contain a Root/Value
        // child carrying a UILabel.
        hurtValue = -hurtValue;
        instance.transform.FindChild("Root").FindChild("Value").GetComponent<UILabel>().text = hurtValue.ToString();
    }

    public void ShowCureNumEffect(int cureValue)
    {
        if (countLayer == null || cureValue == 0) return;
        GameObject instance = InstantiateTool.InstantiateByPrefab(cureCountPrefab, countLayer, Vector3.one, Vector3.zero, false);
        Transform root = instance.transform.FindChild("Root");
        // Shows a plus sign, so 80 displays as "+80".
        instance.transform.FindChild("Root").FindChild("Value").GetComponent<UILabel>().text = ("+" + cureValue.ToString());
    }

    public void ShowDyingEffect(CustomDelegate.AppDelegate delegater = null, bool isBoss = false)
    {
        if (stopAllInvoke)
        {
            return;
        }

        // Only one dying effect per view. While dyingInstance exists, repeat calls do nothing.
        if (dyingInstance == null)
        {
            print(data.name + ".say : F_Invoke<ShowDyingEffect>(isBoss = " + isBoss + ")");
            // Only a non-boss player-side battler reports its death to BattleUI.
            if (isBoss == false && camp == 0)
                BattleUI.getInstance().NotifyCaptainDead(data.index);
            float dySize = isBoss ? 3 : 1;
            dyingInstance = InstantiateTool.InstantiateByPrefab(dyingObject, transform, dyingObject.transform.localScale * dySize, dyingObject.transform.localPosition, false);
            NSpriteAnimation dyAnim = dyingInstance.GetComponentInChildren<NSpriteAnimation>();
            dyAnim.createMessage(delegater);
            
            NSpriteAnimation.UIAnimation an = dyAnim.PlayAnimation("Dying", 1, false);
            an.SetAnimationFinishedDelegate(DestroyDyingEffect);

            //Fade Effect For Battler Icon
            TweenAlpha alpha = TweenAlpha.Begin(battlerIcon, an.mSpriteNames.Count * (1.0f / an.mFps), 0);
            alpha.from = 1;
            TweenEulerAngles eAngles = TweenEulerAngles.Begin(battlerIcon, an.mSpriteNames.Count * (1.0f / an.mFps), new Vector3(0, 90f, 0));
            eAngles.from = dyAnim.transform.localEulerAngles;
        }
    }
    /// <summary>
    /// Unlike the other cleanup handlers this destroys only the parent. The caller's delegate,
    /// stored on the animation by ShowDyingEffect, fires after that.
    /// </summary>
    private void DestroyDyingEffect(NSpriteAnimation a, int _SkillId = 0)
    {
        UnityEngine.Object.Destroy(a.transform.parent.gameObject);
        //Invoke Delegater
        CustomDelegate.AppDelegate delegater = a.getObject() as CustomDelegate.AppDelegate;
        if (delegater != null)
            delegater();
    }

    public void ShowBossAppearEffect()
    {
        // Spawned under the BattleUI root with the prefab's own scale and position, not tied to
        // this battler.
        GameObject tmpFxObject = Resources.Load("BattleView/BattleAsset/BossAppearPrefab") as GameObject;
        InstantiateTool.InstantiateByPrefab(tmpFxObject, BattleUI.getInstance().transform, tmpFxObject.transform.localScale, tmpFxObject.transform.localPosition, false);
    }

    public void ShowSkillReleaseEffect(NSpriteAnimation.UIAnimation.OnDelegateAnimationFinished func, bool isBoss = false)
    {
        if (skillRelaseInstance == null)
        {
            GameObject tmpFxObject = Resources.Load("BattleView/BattleAsset/SkillReleasePrefab") as GameObject;
            float size = isBoss ? 3 : 1;
            Vector3 pos = isBoss ? new Vector3(0, 30, 0) : Vector3.zero;
            skillRelaseInstance = InstantiateTool.InstantiateByPrefab(tmpFxObject, transform, tmpFxObject.transform.localScale*size, tmpFxObject.transform.localPosition + pos, false);
            NSpriteAnimation fAnimation = skillRelaseInstance.GetComponentInChildren<NSpriteAnimation>();
            // func is called when the shine animation finishes; the instance is not destroyed
            // here.
            fAnimation.PlayAnimation("SkillShine", 1, false).SetAnimationFinishedDelegate(func);
        }
    }


    /// <summary>
    /// id 0 forces index 1. Index 0 or below spawns prefab Skill&lt;id&gt; and returns its
    /// animation. Any index above 0 spawns nothing; instead, after skill_duration, OnSkillFinished
    /// hands func a marker carrying hurtValue.
    /// </summary>
    public NSpriteAnimation ShowSkillAffect(int id = 1, NSpriteAnimation.UIAnimation.OnDelegateAnimationFinished func = null, int type = 1,
        Vector3 position = new Vector3(), int index = -1, int hurtValue = 0, int _width = 120, int _height = 120)
    {
        Debug.Log(data.name + "say(Get Skill AD): F_Invoke<ShowSkillAffect>(id=" + id + ", type=" + type + ", index=" + index + ",width="+_width+",height="+_height+")");
        if (id == 0) index = 1;
        if (index <= 0)
        {
            string path = "BattleView/BattleAsset/Skill" + id.ToString();
            GameObject skillPrefeb = Resources.Load(path) as GameObject;
            // A missing prefab is replaced by a random one from Skill1 to Skill9, since
            // Random.Range excludes its upper bound.
            if (skillPrefeb == null)
            {
                id = UnityEngine.Random.Range(1, 10);
                path = "BattleView/BattleAsset/Skill" + id.ToString();
                skillPrefeb = Resources.Load(path) as GameObject;
            }
            // Type 1 uses the prefab's own position under the parent. Other types use the given
            // position under the grandparent. An x above 1 is treated as local.
            Transform parentTrans = type == 1 ? transform.parent : transform.parent.parent;
            Vector3 pos = type == 1 ? skillPrefeb.transform.position : position;
            GameObject skill = null;
            if (pos.x > 1)
            {
                skill = InstantiateTool.InstantiateByPrefab(skillPrefeb, parentTrans, skillPrefeb.transform.localScale, pos, false);
            }
            else
            {
                skill = InstantiateTool.InstantiateByPrefabByGlobal(skillPrefeb, parentTrans, skillPrefeb.transform.localScale, pos, false);
            }
            NSpriteAnimation a = skill.GetComponentInChildren<NSpriteAnimation>();
            NSpriteAnimation.UIAnimation tmpAnimation = a.PlayDefaultAnimation();

            // Index -2 plays without a finish callback.
            if (index != -2)
            {
                tmpAnimation.SetAnimationFinishedDelegate(func, true);
            }

            if (type == 2)
            {
                // With index -2 the border removes itself after the animation's length. Otherwise
                // it goes into the animation's message list, where func can reach it.
                if (index == -2)
                {
                    GameObject border = ShowSkillBorder(position, _width, _height);
                    tmpBorderList.Add(border);
                    DelayAction action = DelayAction.create(tmpAnimation.mSpriteNames.Count * (1.0f / tmpAnimation.mFps), gameObject, DestroyBorder, true);
                    action.createMessage(border);
                }
                else
                {
                    GameObject border = ShowSkillBorder(position, _width, _height);
                    a.addMessageList(border);
                    tmpBorderList.Add(border);
                }
            }

            // Index 0 records this animation's length for later index > 0 calls.
            if (index == 0)
            {
                skill_duration = (1.0f / tmpAnimation.mFps) * tmpAnimation.mSpriteNames.Count;
            }
            return a;

        }
        else
        {
            DelayAction skillAction = DelayAction.create(skill_duration, gameObject, OnSkillFinished, true);
            skillAction.createMessage(func);
            skillAction.setTag(hurtValue.ToString());
            return null;
        }

    }

    private void OnSkillFinished(DelayAction d)
    {
        
        if (stopAllInvoke) return;
        NSpriteAnimation.UIAnimation.OnDelegateAnimationFinished func = d.getObject() as NSpriteAnimation.UIAnimation.OnDelegateAnimationFinished;
        // Each call adds a new NSpriteAnimation to the portrait, tagged "destruct" and carrying
        // the hurt value parsed back from the delay's tag. It exists only to pass that value to
        // func.
        NSpriteAnimation anim = battlerIcon.AddComponent<NSpriteAnimation>();
        anim.mTag = "destruct";
        
        anim.createMessage(int.Parse(d.getTag()));
        if (func != null)
        {
            func(anim);
        }
    }


    public NSpriteAnimation ShowSkillFullAffect(int id, NSpriteAnimation.UIAnimation.OnDelegateAnimationFinished func = null,int type = 1)
    {
        if (type == 1)
        {
            // id indexes SkillIDGroup. Type 1 plays full-screen under BattleUI, and every other
            // type returns null.
            GameObject skillPrefeb = Resources.Load("BattleView/BattleAsset/Skill"+SkillIDGroup[id]) as GameObject;
            GameObject skill = InstantiateTool.InstantiateByPrefab(skillPrefeb, BattleUI.getInstance().transform, skillPrefeb.transform.localScale, Vector3.zero, false);
            NSpriteAnimation frontSkillAnimation = skill.GetComponentInChildren<NSpriteAnimation>();
            frontSkillAnimation.PlayAnimation(SkillIDGroup[id], 1, false).SetAnimationFinishedDelegate(func, true);
            return frontSkillAnimation;
        }
        else if (type == 2)
        {
            return null;
        }
        return null;
    }

    /// <summary>
    /// Blocks further effects and destroys any borders still alive.
    /// </summary>
    void OnDisable()
    {
        stopAllInvoke = true;
        Trashcan.trashIfNeed(20);
        if (tmpBorderList != null && tmpBorderList.Count > 0)
        {
            for (int i = 0; i < tmpBorderList.Count; i++)
            {
                if (tmpBorderList[i] != null)
                {
                    Destroy(tmpBorderList[i]);
                }
            }
            tmpBorderList.Clear();
        }
    }

    void OnEnable()
    {
        // Re-enables effects after the view becomes active again.
        stopAllInvoke = false;
    }

    public GameObject ShowSkillBorder(Vector3 _pos, int _width, int _height)
    {
        GameObject border = null;
        // The border's size is set through its scale, e.g. 120 × 120. An x above 1 places it
        // locally; otherwise the ByGlobal variant is used.
        Vector3 borderSize = new Vector3(_width, _height);
        if (_pos.x > 1)
        {
            border = InstantiateTool.InstantiateByPrefab(skillBorderPrefab, transform.parent.parent, borderSize, _pos, false);
        }
        else
        {
            border = InstantiateTool.InstantiateByPrefabByGlobal(skillBorderPrefab, transform.parent.parent, borderSize, _pos, false);
        }

        return border;
    }
}
