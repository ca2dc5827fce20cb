/*
 * Drives one battler on a shared grid. BattleManager fills its stats and links through the Set*
 * calls, and SetTargetPos makes Update walk it to its formation cell and claim that cell. A
 * separate battle thread calls ThreadUpdata to pick the nearest live enemy and stores it under
 * nLock; a live target is kept for 100 ms between scans. Update reads that target and either
 * attacks when in range or takes one grid step toward it, then publishes its own position through
 * SyncPos for the thread to read. Hits go through BeHit, which lowers hp, adds anger and calls
 * Dead at zero to free the cell and notify BattleManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 自动战斗的单位 (我方卡牌或敌方怪物), 由 BattleManager 生成和调度:
/// 先走到布阵位置 (isStartEmbattle), 战斗开始后由战斗线程 (ThreadUpdata) 选最近的敌人,
/// 主线程 (Update) 沿格子寻路走近, 进入攻击距离后按攻击间隔出手, 怒气满时放技能;
/// 被打掉血, 血空时死亡并回调 BattleManager 的死亡委托.
/// 战场格子: 5 x 8, 每格 120, 格子 (x,y) 的中心为 (80 + 120x, 60 + 120y).
/// </summary>
public class MonstObject : MonoBehaviour
{
    public const float TILE_SIZE = 120f;
    private const float TILE_X0 = 80f;
    private const float TILE_Y0 = 60f;
    private const float EMBATTLE_SPEED = 240f;          //走向布阵位置的速度 (每秒)
    private const float DEFAULT_MOVE_SPEED = 120f;
    private const float DEFAULT_ATK_TIME = 1.5f;
    private const float SKILL_RATE = 2f;                //怒气技能的伤害倍数
    private const float CAPTAIN_SKILL_RATE = 1.5f;      //主将技对每个敌人的伤害倍数
    private const float DEAD_DESTROY_TIME = 1.5f;       //死亡后留给死亡特效的时间
    private const int SEARCH_INTERVAL_MS = 100;         //战斗线程重新找目标的间隔

    //---------------------------------------------------------------属性
    private int nCardId;
    private int nAtk;
    private int nAtkMax;
    private int nDef;
    private int nDefMax;
    private int nHp;
    private int nDataKey;
    /// <summary>
    /// Starts at one cell, and SetCardId never lets it fall below that.
    /// </summary>
    private float nAtkDis = TILE_SIZE;
    private float nMoveSpeed = DEFAULT_MOVE_SPEED;
    private float nAtkTime = DEFAULT_ATK_TIME;

    private int nAtkAnger;
    private int nDefAnger;
    private int nAngerLimit;
    private int nAnger;
    private List<int> nSkillIdList;

    private bool nIsBoss = false;
    private int nTeamId = 0;
    private Vector3 nTargetPos;

    //---------------------------------------------------------------战场
    private List<BattleManager.MonstObjStruct> nTargetList;
    private CustomDelegate.DeadCallFun_Delegate nDeadCallFun;
    private MyManager.FindPathManager nMyFindPathManager;
    private MyManager.FindPathManager nOpponentFindPathManager;
    private BattleManager nBattleManager;
    private BattleManager.MonstObjStruct nMonstObjStruct;
    private BattlerView nBattlerView;

    //---------------------------------------------------------------状态
    private bool nIsStartEmbattle = false;
    /// <summary>
    /// These volatile flags are read across the battle thread and the main thread without taking
    /// nLock.
    /// </summary>
    private volatile bool nIsFighting = false;      //战斗线程已开始调度
    private volatile bool nIsActive = false;
    private volatile bool nIsDead = false;
    private bool nIsStop = false;
    private float nAtkCD = 0f;
    /// <summary>
    /// A value of -1 means no cell is held; LeaveTile checks this before freeing anything.
    /// </summary>
    private int nTileX = -1;
    private int nTileY = -1;
    /// <summary>
    /// True while walking to a reserved cell centre at nStepPos. MoveToTarget plans a new step only
    /// while this is false.
    /// </summary>
    private bool nHasStep = false;
    private Vector3 nStepPos;

    //---------------------------------------------------------------两个线程共用 (nLock 保护)
    private readonly object nLock = new object();
    private Vector3 nCurPos;
    private MonstObject nTarget;
    private int nNextSearchTick;
    /// <summary>
    /// Set by UseCaptainSkill. The battle thread then fills nCaptainSkillTargets, and
    /// DoCaptainSkill on the main thread consumes both.
    /// </summary>
    private bool nIsCaptainSkillWait = false;
    private List<MonstObject> nCaptainSkillTargets;

    //=====================================================================
    public int DataKey
    {
        get { return nDataKey; }
    }

    /// <summary>
    /// 正在走向布阵位置
    /// </summary>
    public bool isStartEmbattle
    {
        get { return nIsStartEmbattle; }
    }

    public bool isBoss()
    {
        return nIsBoss;
    }

    public int GetHp()
    {
        return nHp;
    }

    public void SetCardId(int _cardid, int _atk, int _atkdis, int _def, int _hp, int _lv, int _key, int _moveSpeed, int _atkMax, int _defMax, float _atktime)
    {
        nCardId = _cardid;
        nAtk = _atk;
        // The maximum is raised to the minimum if lower, so the random ranges in CalcDamage stay
        // valid.
        nAtkMax = Mathf.Max(_atk, _atkMax);
        nDef = _def;
        nDefMax = Mathf.Max(_def, _defMax);
        nHp = _hp;
        nDataKey = _key;
        //配置里 10 以内的距离和速度按格子数算, 否则按像素
        nAtkDis = _atkdis <= 10 ? _atkdis * TILE_SIZE : _atkdis;
        if (nAtkDis < TILE_SIZE)
        {
            nAtkDis = TILE_SIZE;
        }
        // For example, 0 gives 120, 3 gives 360 and 200 stays 200 pixels per second.
        nMoveSpeed = _moveSpeed <= 0 ? DEFAULT_MOVE_SPEED : (_moveSpeed <= 10 ? _moveSpeed * TILE_SIZE : _moveSpeed);
        //攻击间隔为秒, 很大的按毫秒
        nAtkTime = _atktime <= 0f ? DEFAULT_ATK_TIME : (_atktime >= 100f ? _atktime / 1000f : _atktime);
    }

    public void SetSkillInfo(int _atkAnger, int _defAnger, int _angerLimit, List<int> _skillIdList)
    {
        nAtkAnger = _atkAnger;
        nDefAnger = _defAnger;
        nAngerLimit = _angerLimit;
        // Anger restarts at zero whenever skill info is set.
        nAnger = 0;
        nSkillIdList = _skillIdList;
    }

    public void SetIsBoss(bool _isBoss)
    {
        nIsBoss = _isBoss;
    }

    /// <summary>
    /// 布阵位置: 设置后先走过去
    /// </summary>
    public void SetTargetPos(Vector3 _pos)
    {
        nTargetPos = _pos;
        // Update does nothing but walk toward this position until it arrives.
        nIsStartEmbattle = true;
    }

    public void SetTargetList(List<BattleManager.MonstObjStruct> _list)
    {
        nTargetList = _list;
    }

    public void SetTeamId(int _teamid)
    {
        nTeamId = _teamid;
    }

    public void SetDeadCallDelegate(CustomDelegate.DeadCallFun_Delegate _delegate)
    {
        nDeadCallFun = _delegate;
    }

    /// <summary>
    /// _my: 本队的格子图 (站位时占住), _opponent: 对方的格子图 (寻路时避开)
    /// </summary>
    public void SetFindPathManager(MyManager.FindPathManager _my, MyManager.FindPathManager _opponent)
    {
        nMyFindPathManager = _my;
        nOpponentFindPathManager = _opponent;
    }

    public void SetBattleManager(BattleManager _manager)
    {
        nBattleManager = _manager;
    }

    public void SetMonstObjStruct(BattleManager.MonstObjStruct _struct)
    {
        nMonstObjStruct = _struct;
    }

    /// <summary>
    /// 战斗结束: 停止移动和攻击
    /// </summary>
    public void StopBattleObj()
    {
        // After this, the nIsStop checks make Update, ThreadUpdata, HitTarget and UseCaptainSkill
        // return early.
        nIsStop = true;
        nHasStep = false;
    }

    /// <summary>
    /// 主将技: 对全部活着的敌人造成伤害 (目标由战斗线程取出, 下一帧生效)
    /// </summary>
    public void UseCaptainSkill()
    {
        if (nIsDead || nIsStop)
        {
            return;
        }
        lock (nLock)
        {
            // Clearing the targets makes the next ThreadUpdata see a pending captain skill and
            // collect a fresh list of all live enemies. It does this instead of waiting for the
            // current target's rescan interval.
            nIsCaptainSkillWait = true;
            nCaptainSkillTargets = null;
            nNextSearchTick = Environment.TickCount;
        }
    }

    //=====================================================================战斗线程
    /// <summary>
    /// 战斗线程里调用 (此时 BattleManager 锁着两队的列表): 选最近的活着的敌人;
    /// 有主将技要放时取出全部活着的敌人.
    /// </summary>
    public void ThreadUpdata()
    {
        if (nIsDead || nIsStop)
        {
            return;
        }
        // Update does no combat until this has been set by the first call.
        nIsFighting = true;
        Vector3 tMyPos;
        bool tIsCaptainSkill;
        lock (nLock)
        {
            // A pending captain skill whose targets are not yet collected forces a full scan.
            tIsCaptainSkill = nIsCaptainSkillWait && nCaptainSkillTargets == null;
            // The (object) cast compares the plain reference instead of Unity's overloaded ==.
            // Liveness is judged by the nIsDead and nIsActive flags instead.
            bool tIsTargetAlive = (object)nTarget != null && !nTarget.nIsDead && nTarget.nIsActive;
            // Comparing the difference with 0 tests "deadline not reached" even after
            // Environment.TickCount wraps around. A live target is kept until the deadline passes.
            if (!tIsCaptainSkill && tIsTargetAlive && Environment.TickCount - nNextSearchTick < 0)
            {
                return;
            }
            nNextSearchTick = Environment.TickCount + SEARCH_INTERVAL_MS;
            // Its own position is copied under the lock, and the scan then runs without holding
            // nLock.
            tMyPos = nCurPos;
        }

        MonstObject tBest = null;
        float tBestDis = float.MaxValue;
        List<MonstObject> tAll = tIsCaptainSkill ? new List<MonstObject>() : null;
        List<BattleManager.MonstObjStruct> tList = nTargetList;
        if (tList != null)
        {
            for (int i = 0; i < tList.Count; i++)
            {
                BattleManager.MonstObjStruct tStruct = tList[i];
                if (tStruct == null)
                {
                    continue;
                }
                MonstObject tObj = tStruct.nObj;
                if ((object)tObj == null || tObj.nIsDead || !tObj.nIsActive)
                {
                    continue;
                }
                Vector3 tPos;
                // Each enemy's position is read under that enemy's own lock, matching the write in
                // its SyncPos.
                lock (tObj.nLock)
                {
                    tPos = tObj.nCurPos;
                }
                // Squared distance is enough for comparing distances and avoids a square root.
                float tDis = (tPos - tMyPos).sqrMagnitude;
                if (tDis < tBestDis)
                {
                    tBestDis = tDis;
                    tBest = tObj;
                }
                if (tAll != null)
                {
                    tAll.Add(tObj);
                }
            }
        }
        lock (nLock)
        {
            // Null when no enemy is alive, and Update then stands idle.
            nTarget = tBest;
            if (tAll != null)
            {
                // Assigned only on a captain-skill scan; the list is empty if no enemy is alive.
                nCaptainSkillTargets = tAll;
            }
        }
    }

    //=====================================================================主线程
    void OnEnable()
    {
        // Marks the unit active again and publishes its position, so the battle thread can pick it
        // as a target.
        nIsActive = true;
        SyncPos();
    }

    void OnDisable()
    {
        //只关掉脚本 (主将技演出时) 时物体还在场上
        nIsActive = gameObject.activeInHierarchy;
    }

    void Start()
    {
        nBattlerView = GetComponentInChildren<BattlerView>();
        if (nBattlerView != null)
        {
            // The bars are set from values stored before Start, so the Set* calls need to run
            // first for the view to show them.
            nBattlerView.Init(nCardId, nTeamId, nDataKey, nIsBoss);
            nBattlerView.SetHpSlot(nHp);
            nBattlerView.SetSpSlot(nAnger);
        }
        SyncPos();
    }

    void Update()
    {
        if (nIsDead || nIsStop)
        {
            return;
        }
        float tDelta = Time.deltaTime;
        if (nIsStartEmbattle)
        {
            Embattle(tDelta);
            SyncPos();
            return;
        }
        // The unit stands still until the battle thread first calls ThreadUpdata.
        if (!nIsFighting)
        {
            return;
        }
        // Runs before the normal attack, so collected captain-skill targets are hit on the first
        // frame after the scan.
        DoCaptainSkill();
        MonstObject tTarget;
        lock (nLock)
        {
            tTarget = nTarget;
        }
        if (tTarget == null || tTarget.nIsDead)
        {
            return;
        }
        Vector3 tTargetPos = tTarget.transform.localPosition;
        // A boss target adds half a cell of reach, plus 1 pixel of slack. For example, a range of
        // 120 against a boss reaches 181.
        float tRange = nAtkDis + (tTarget.nIsBoss ? TILE_SIZE * 0.5f : 0f) + 1f;
        if (Vector3.Distance(transform.localPosition, tTargetPos) <= tRange)
        {
            // In range, any planned step is dropped; the cell already claimed for that step stays
            // held as the current tile.
            nHasStep = false;
            Attack(tTarget, tDelta);
        }
        else
        {
            MoveToTarget(tTargetPos, tDelta);
        }
        SyncPos();
    }

    void OnDestroy()
    {
        // Dead has already freed the cell, so this releases it only for a unit removed while
        // alive.
        if (!nIsDead)
        {
            LeaveTile();
        }
    }

    private void SyncPos()
    {
        Vector3 tPos = transform.localPosition;
        lock (nLock)
        {
            nCurPos = tPos;
        }
    }

    /// <summary>
    /// 走向布阵位置, 到了占住那一格
    /// </summary>
    private void Embattle(float _delta)
    {
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, nTargetPos, EMBATTLE_SPEED * _delta);
        // The unit snaps into place once it is within 0.1 pixel (0.01 squared) and then claims the
        // cell under the formation position.
        if ((transform.localPosition - nTargetPos).sqrMagnitude < 0.01f)
        {
            transform.localPosition = nTargetPos;
            nIsStartEmbattle = false;
            OccupyTile(TileX(nTargetPos.x), TileY(nTargetPos.y));
        }
    }

    /// <summary>
    /// 沿格子寻路向目标走一步; 没有路时直接朝目标走
    /// </summary>
    private void MoveToTarget(Vector3 _targetPos, float _delta)
    {
        if (!nHasStep)
        {
            int tTargetX = TileX(_targetPos.x);
            int tTargetY = TileY(_targetPos.y);
            int tNextX, tNextY;
            // With no cell held, it first tries to claim the cell under its current position. If
            // that cell is taken, nTileX stays -1 and the unit walks straight at the target.
            if (nTileX < 0)
            {
                OccupyTile(TileX(transform.localPosition.x), TileY(transform.localPosition.y));
            }
            // A step is taken only when pathfinding succeeds, the next cell is neither the
            // target's cell nor its own, and that cell is free on both teams' maps. The cell is
            // claimed before the unit moves.
            if (nTileX >= 0 && nMyFindPathManager != null
                && nMyFindPathManager.FindNextStep(nTileX, nTileY, tTargetX, tTargetY, nOpponentFindPathManager, out tNextX, out tNextY)
                && !(tNextX == tTargetX && tNextY == tTargetY)
                && !(tNextX == nTileX && tNextY == nTileY)
                && IsTileNull(tNextX, tNextY))
            {
                OccupyTile(tNextX, tNextY);
                nStepPos = TileCenter(tNextX, tNextY);
                nHasStep = true;
            }
            else
            {
                // The fallback walks straight at the target without claiming any cell. nHasStep
                // stays false, so a path is tried again next frame.
                nStepPos = _targetPos;
            }
        }
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, nStepPos, nMoveSpeed * _delta);
        // Reaching the step centre clears the flag, so the next frame plans another step.
        if (nHasStep && (transform.localPosition - nStepPos).sqrMagnitude < 0.01f)
        {
            nHasStep = false;
        }
    }

    /// <summary>
    /// 攻击间隔到了就出手; 怒气满时放技能
    /// </summary>
    private void Attack(MonstObject _target, float _delta)
    {
        // The cooldown counts down only while the unit is in range. Because it starts at 0, the
        // first attack is immediate.
        nAtkCD -= _delta;
        if (nAtkCD > 0f)
        {
            return;
        }
        // Reset before the damage is dealt, so the next attack comes nAtkTime seconds later.
        nAtkCD = nAtkTime;
        int tDamage = CalcDamage(_target);
        // With full anger and at least one positive skill id, the unit releases a skill at double
        // damage and empties its anger. A skill attack adds no anger to the attacker.
        if (nAngerLimit > 0 && nAnger >= nAngerLimit && HasSkill())
        {
            nAnger = 0;
            ShowSp();
            if (nBattlerView != null)
            {
                nBattlerView.ShowSkillReleaseEffect(null, nIsBoss);
            }
            // Skill damage lands at once instead of waiting for an effect callback.
            HitTarget(_target, (int)(tDamage * SKILL_RATE), true);
            return;
        }
        AddAnger(nAtkAnger);
        if (nBattlerView != null)
        {
            MonstObject tTarget = _target;
            // Normal damage is applied when the view invokes this callback. The target is captured
            // in a local variable for the closure.
            nBattlerView.ShowOrdinaryAttackEffect(delegate() { HitTarget(tTarget, tDamage, false); }, _target.transform.localPosition);
        }
        else
        {
            HitTarget(_target, tDamage, false);
        }
    }

    /// <summary>
    /// 战斗线程取出目标后放主将技
    /// </summary>
    private void DoCaptainSkill()
    {
        List<MonstObject> tTargets;
        lock (nLock)
        {
            if (!nIsCaptainSkillWait || nCaptainSkillTargets == null)
            {
                return;
            }
            tTargets = nCaptainSkillTargets;
            // Both fields are cleared under the lock, so each collected list is used only once.
            nCaptainSkillTargets = null;
            nIsCaptainSkillWait = false;
        }
        if (nBattlerView != null)
        {
            nBattlerView.ShowSkillReleaseEffect(null, nIsBoss);
        }
        for (int i = 0; i < tTargets.Count; i++)
        {
            if (tTargets[i] != null && !tTargets[i].nIsDead)
            {
                // Each live target takes its own damage roll multiplied by 1.5.
                HitTarget(tTargets[i], (int)(CalcDamage(tTargets[i]) * CAPTAIN_SKILL_RATE), true);
            }
        }
    }

    /// <summary>
    /// 有战斗技能才放怒气技能
    /// </summary>
    private bool HasSkill()
    {
        if (nSkillIdList == null)
        {
            return false;
        }
        for (int i = 0; i < nSkillIdList.Count; i++)
        {
            if (nSkillIdList[i] > 0)
            {
                return true;
            }
        }
        return false;
    }

    private int CalcDamage(MonstObject _target)
    {
        // Integer Random.Range excludes its maximum, which is why +1 is added.
        int tAtk = UnityEngine.Random.Range(nAtk, nAtkMax + 1);
        int tDef = UnityEngine.Random.Range(_target.nDef, _target.nDefMax + 1);
        // Damage is attack minus half of defence, but never below a tenth of attack or below 1.
        // For example, attack 100 against defence 180 gives 100 − 90 = 10. Attack 5 against
        // defence 20 gives 1.
        int tDamage = tAtk - tDef / 2;
        return Mathf.Max(tDamage, Mathf.Max(1, tAtk / 10));
    }

    private void HitTarget(MonstObject _target, int _damage, bool _isSkill)
    {
        // Also drops a delayed hit that lands after the battle has stopped or after the target has
        // already died.
        if (nIsStop || _target == null || _target.nIsDead)
        {
            return;
        }
        _target.BeHit(_damage, _isSkill);
    }

    /// <summary>
    /// 挨打: 掉血, 涨怒气, 血空则死亡
    /// </summary>
    private void BeHit(int _damage, bool _isSkill)
    {
        if (nIsDead)
        {
            return;
        }
        // Hp is clamped at 0, so an overkill hit never leaves it negative.
        nHp = Mathf.Max(0, nHp - _damage);
        AddAnger(nDefAnger);
        if (nBattlerView != null)
        {
            nBattlerView.ShowGethitEffect();
            nBattlerView.ShowHurtNumEffect(_damage, _isSkill);
            nBattlerView.SetHpSlot(nHp);
        }
        if (nHp <= 0)
        {
            Dead();
        }
    }

    private void AddAnger(int _value)
    {
        if (nAngerLimit <= 0)
        {
            return;
        }
        // Anger is capped at nAngerLimit. Units with no limit never gain anger, because of the
        // check above.
        nAnger = Mathf.Min(nAngerLimit, nAnger + _value);
        ShowSp();
    }

    private void ShowSp()
    {
        if (nBattlerView != null)
        {
            nBattlerView.SetSpSlot(nAnger);
        }
    }

    /// <summary>
    /// 死亡: 放开格子, 播死亡特效, 回调 BattleManager, 稍后销毁
    /// </summary>
    private void Dead()
    {
        // Set first so later hits and battle-thread scans ignore this unit.
        nIsDead = true;
        nHasStep = false;
        LeaveTile();
        if (nBattlerView != null)
        {
            nBattlerView.ShowDyingEffect(null, nIsBoss);
        }
        if (nDeadCallFun != null)
        {
            nDeadCallFun(nMonstObjStruct);
        }
        // The object stays for DEAD_DESTROY_TIME. OnDestroy then skips LeaveTile because the cell
        // was already freed here.
        Destroy(gameObject, DEAD_DESTROY_TIME);
    }

    //---------------------------------------------------------------格子
    private static int TileX(float _x)
    {
        // For example, x = 330 gives (330 − 80) / 120 ≈ 2.08, which rounds to column 2.
        return Mathf.RoundToInt((_x - TILE_X0) / TILE_SIZE);
    }

    private static int TileY(float _y)
    {
        return Mathf.RoundToInt((_y - TILE_Y0) / TILE_SIZE);
    }

    private Vector3 TileCenter(int _x, int _y)
    {
        // Keeps the current z, so moving to a cell centre changes only x and y.
        return new Vector3(TILE_X0 + _x * TILE_SIZE, TILE_Y0 + _y * TILE_SIZE, transform.localPosition.z);
    }

    private bool IsTileNull(int _x, int _y)
    {
        // A cell outside the map, or any cell when there is no map, counts as blocked.
        if (nMyFindPathManager == null || !nMyFindPathManager.IsInMap(_x, _y))
        {
            return false;
        }
        // A cell is free only if it is empty on this team's map and, when an opponent map exists,
        // on that map too.
        return nMyFindPathManager.GetBar(_x, _y) == MyManager.FindPathManager.BAR_NULL
            && (nOpponentFindPathManager == null || nOpponentFindPathManager.GetBar(_x, _y) == MyManager.FindPathManager.BAR_NULL);
    }

    /// <summary>
    /// 站上一格: 放开原来的格子, 在本队的图和 BattleManager 的格子表上占住新格子
    /// </summary>
    private void OccupyTile(int _x, int _y)
    {
        // A taken cell is refused, and the unit keeps the cell it already holds.
        if (!IsTileNull(_x, _y))
        {
            return;
        }
        // The old cell is freed first, so the unit holds at most one cell.
        LeaveTile();
        nTileX = _x;
        nTileY = _y;
        nMyFindPathManager.SetBar(_x, _y, MyManager.FindPathManager.BAR_BLOCK);
        if (nBattleManager != null)
        {
            nBattleManager.SetTileObj(_x, _y, nTeamId, gameObject.name, this);
        }
    }

    private void LeaveTile()
    {
        if (nTileX < 0 || nMyFindPathManager == null)
        {
            return;
        }
        nMyFindPathManager.SetBar(nTileX, nTileY, MyManager.FindPathManager.BAR_NULL);
        if (nBattleManager != null)
        {
            // BattleManager's entry for the cell is written back with team -1 and the name "null".
            nBattleManager.SetTileObj(nTileX, nTileY, -1, "null", this);
        }
        nTileX = -1;
        nTileY = -1;
    }
}
