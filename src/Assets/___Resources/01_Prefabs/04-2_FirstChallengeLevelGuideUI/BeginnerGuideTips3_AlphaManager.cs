/*
 * Fades out a guide dialog made of eight NGUI widgets after a delay, and lets a finger tap hide it
 * at once. Start computes the fade step and creates two System.Timers timers.
 * F_SetTimerStartStatus(true) resets every alpha to 1 and arms a one-shot 2000 ms wait. When that
 * wait ends, taps are enabled and a repeating 16 ms timer lowers each alpha by the same step.
 * These timer handlers run on thread-pool threads, not on Unity's main thread.
 */
using UnityEngine;

public class BeginnerGuideTips3_AlphaManager : MonoBehaviour {
    private System.Timers.Timer n_Timer;    // 计数器
    private float n_TimeInterval = 16f;  // 间隔时间
    private float n_CountUpdateTime = 0f;   // 累积时间
    /// <summary>
    /// Total fade length in milliseconds. n_CountUpdateTime counts up toward it by one interval per
    /// tick.
    /// </summary>
    private float n_UpdateStopTime = 1000f;   // 停止时间
    private float n_AlphaUpdateSpeed = 0;    // 淡入淡出速度

    /// <summary>
    /// Set only when the delay timer fires. It is cleared by a tap or by the end of the fade, so
    /// taps do nothing outside that window.
    /// </summary>
    private bool n_TimerStartStatus = false; // 启动计时器状态  ( 用于判断是否启动计时器 ，启动成功时才可以消除对话框 )
    private System.Timers.Timer n_KeepStatusTimer;   // 保留状态计时器
    private float n_KeepTimeInterval = 16f;  // 保留状态间隔时间
    /// <summary>
    /// Delay in milliseconds before the fade begins, used as the one-shot timer's interval.
    /// </summary>
    private float n_KeepStatusTime = 2000f;   // 保留状态时间

    public GameObject n_FingerGesturesPrefab;
    public GameObject n_FingerGesturesPrefabParent;

    public UIFilledSprite n_BGObject;   // 背景
    public UIFilledSprite n_IconLeftObject; // 左方头像
    public UIFilledSprite n_IconRightObject;    // 右方头像
    public UILabel n_LableObject;   // 对话框
    public UIFilledSprite n_LeftNameBG;    // 左方名称背景
    public UIFilledSprite n_RightNameBG;   // 右方名称背景
    public UILabel n_LeftNameLable; // 左方名称
    public UILabel n_RightNameLable;    // 右方名称

    private void Start()
    {
        F_InitFingerGestures();
        // With 1000 ms and a 16 ms interval, Count is 62.5, so each tick removes 0.016 alpha and
        // 62.5 ticks take an alpha from 1 to 0.
        float Count = n_UpdateStopTime / n_TimeInterval;
        n_AlphaUpdateSpeed = 1 / Count; // 描绘线路速度
        // Both timers are created here but not started; nothing runs until
        // F_SetTimerStartStatus(true) is called.
        F_InitTimer();  // 计时器
        F_InitKeepTimer();  // 保留状态计时器
    }

    /// <summary> 离开游戏画面时关闭计时器 </summary>
    private void OnApplicationQuit()
    {
        F_StopTimer();
    }

    /// <summary> 计时器初始化 </summary>
    private void F_InitTimer()
    {
        if (n_Timer == null)
        {
            // The interval is in milliseconds. AutoReset makes the timer fire every 16 ms until
            // F_StopTimer is called.
            n_Timer = new System.Timers.Timer(n_TimeInterval);
            n_Timer.Elapsed += new System.Timers.ElapsedEventHandler(F_Update);
            n_Timer.AutoReset = true;   // 设置是执行一次（false）还是一直执行(true)；
        }
    }

    /// <summary> 启动计时器 </summary>
    private void F_StartTimer()
    {
        if (n_Timer != null)
        {
            n_Timer.Enabled = true;
            n_Timer.Start();
        }
    }

    /// <summary> 关闭计时器 </summary>
    private void F_StopTimer()
    {
        if (n_Timer != null)
        {
            n_Timer.Stop();
            n_Timer.Enabled = false;
        }
    }

    /// <summary> 保留状态计时器初始化 </summary>
    private void F_InitKeepTimer()
    {
        if (n_KeepStatusTimer == null)
        {
            // AutoReset is false, so this fires once, 2000 ms after each start, and then hands off
            // to the fade timer.
            n_KeepStatusTimer = new System.Timers.Timer(n_KeepStatusTime);
            n_KeepStatusTimer.Elapsed += new System.Timers.ElapsedEventHandler(F_KeepUpdate);
            n_KeepStatusTimer.AutoReset = false;   // 设置是执行一次（false）还是一直执行(true)；
        }
    }

    /// <summary> 启动保留状态计时器 </summary>
    private void F_StartKeepTimer()
    {
        if (n_KeepStatusTimer != null)
        {
            // Restores full alpha and stops both timers before re-arming. A second call during the
            // delay therefore begins a fresh 2000 ms wait rather than stacking timers.
            F_ResetData();  // 重置数据
            F_StopKeepTimer();
            F_StopTimer();
            n_KeepStatusTimer.Enabled = true;
            n_KeepStatusTimer.Start();
        }
    }

    /// <summary> 关闭保留状态计时器 </summary>
    private void F_StopKeepTimer()
    {
        if (n_KeepStatusTimer != null)
        {
            n_KeepStatusTimer.Stop();
            n_KeepStatusTimer.Enabled = false;
        }
    }

    private void F_Update(object source, System.Timers.ElapsedEventArgs e)
    {
        // The check comes before the increment, and the decrement below still runs on the tick
        // that stops the timer. Trace: after 63 ticks the counter reads 1008, and the 64th tick
        // stops the timer while subtracting once more.
        if (n_CountUpdateTime >= n_UpdateStopTime)  // 可持续性的时间
        {
            F_StopTimer();            
            n_TimerStartStatus = false;
        }
        // 资料更新       
        n_CountUpdateTime += n_TimeInterval;
        n_BGObject.alpha -= n_AlphaUpdateSpeed;
        n_IconLeftObject.alpha -= n_AlphaUpdateSpeed;
        n_IconRightObject.alpha -= n_AlphaUpdateSpeed;
        n_LableObject.alpha -= n_AlphaUpdateSpeed;
        n_LeftNameBG.alpha -= n_AlphaUpdateSpeed;
        n_RightNameBG.alpha -= n_AlphaUpdateSpeed;
        n_LeftNameLable.alpha -= n_AlphaUpdateSpeed;
        n_RightNameLable.alpha -= n_AlphaUpdateSpeed;
    }

    private void F_KeepUpdate(object source, System.Timers.ElapsedEventArgs e)
    {
        // Taps become able to hide the dialog at the moment the fade starts, not before.
        n_TimerStartStatus = true;
        F_StartTimer();
    }

    private void F_InitFingerGestures()
    {
        // Creates the gesture prefab only when neither gesture object is already in the scene, so
        // several guide panels share one instance.
        if ((GameObject.Find("TouchScreen Gestures") == null)
            && (GameObject.Find("Mouse Gestures") == null))
        {
            GameObject GOof_FingerGestures = Instantiate(n_FingerGesturesPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // Parents the new instance under the assigned holder, keeping it in that part of the
            // hierarchy.
            GOof_FingerGestures.transform.parent = n_FingerGesturesPrefabParent.transform;
        }
    }

    /// <summary> 设定在active的时候绑定事件 </summary>
    private void OnEnable()
    {
        // Subscribes here and unsubscribes in OnDisable, so only an active panel reacts to taps.
        FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
    }
    /// <summary> 设定在inactive的时候取消绑定事件 </summary>
    void OnDisable()
    {
        FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
    }

    /// <summary> 手指点击时隐藏对话框 </summary>
    private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
    {
        if (n_TimerStartStatus) // 尚未启动计时器时不做消除动作
        {
            // Clearing the flag first makes repeat taps no-ops. The fade timer is not stopped
            // here.
            n_TimerStartStatus = false;
            F_HideAllObject();
        }
    }

    /// <summary> 重置数据 </summary>
    public void F_ResetData()
    {
        n_CountUpdateTime = 0;
        n_BGObject.alpha = 1;
        n_IconLeftObject.alpha = 1;
        n_IconRightObject.alpha = 1;
        n_LableObject.alpha = 1;
        n_LeftNameBG.alpha = 1;
        n_RightNameBG.alpha = 1;
        n_LeftNameLable.alpha = 1;
        n_RightNameLable.alpha = 1;
    }

    /// <summary> 隐藏全部资料 </summary>
    private void F_HideAllObject()
    {
        n_BGObject.alpha = 0;
        n_IconLeftObject.alpha = 0;
        n_IconRightObject.alpha = 0;
        n_LableObject.alpha = 0;
        n_LeftNameBG.alpha = 0;
        n_RightNameBG.alpha = 0;
        n_LeftNameLable.alpha = 0;
        n_RightNameLable.alpha = 0;
    }

    /// <summary> 设定计时器启动状态 true=开启 </summary>
    public void F_SetTimerStartStatus(bool nStatus = true)
    {
        // Passing false does nothing; it neither stops the timers nor hides the dialog.
        if (nStatus)
        {
            F_StartKeepTimer();
        }
    }
}
