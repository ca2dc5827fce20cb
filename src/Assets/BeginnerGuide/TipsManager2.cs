/*
 * Steps a tip's alpha for a fixed span on a background timer, pauses, then on a tap steps it back
 * the other way, and hides the tip once the fade manager reports its animation finished. The timer
 * thread only counts ticks, and Update applies them on the main thread where Unity objects may be
 * touched. Start must hand the finish delegate to the fade manager and build the timer, and
 * F_StartTimer then resets alpha and starts counting.
 */
using System;
using System.Timers;
using UnityEngine;

public class TipsManager2 : MonoBehaviour
{
    private System.Timers.Timer n_Timer = null;
    private float n_CountUpdateTime = 0f;
    private float n_UpdateTimes = 0f;
    private float n_AlphaUpdateSpeed = 0f;
    private CustomDelegate.AppDelegate n_TipsAnimationFinishDelegate = null;
    public GameObject n_FingerGesturesPrefab = null;
    public GameObject n_FingerGesturesParent = null;
    public TipsManager2_AlphaChangeManager n_TipsManagerAlphaChangeManager = null;
    private bool n_UpdateStatus = true;
    private float n_TimeInterval = 16f;
    private float n_UpdateStopTime = 1000f;
    private bool n_isDisableDialogTip = false;
    public GameObject n_selectCharaterObj;
    /// <summary>
    /// Ticks counted by the timer but not yet applied, read and written only through Interlocked
    /// because two threads share it.
    /// </summary>
    private int n_PendingTicks = 0;

    private void Start()
    {
        F_InitFingerGestures();
        F_InitStartFinishDelegate();
        this.n_TipsManagerAlphaChangeManager.F_SetStopDelegate(this.n_TipsAnimationFinishDelegate);
        // 1000 / 16 gives 62.5 steps, so each step moves alpha by 0.016.
        this.n_UpdateTimes = n_UpdateStopTime / n_TimeInterval;
        this.n_AlphaUpdateSpeed = 1f / n_UpdateTimes;
        this.F_InitTimer();
    }

    private void Update()
    {
        // Applies one tick per pending count, so ticks that piled up between frames all run in
        // this frame.
        while (System.Threading.Interlocked.CompareExchange(ref this.n_PendingTicks, 0, 0) > 0)
        {
            System.Threading.Interlocked.Decrement(ref this.n_PendingTicks);
            this.F_ApplyTick();
        }
        // The flag is checked every frame, so once it is set the tip deactivates itself and the
        // selected character can move again.
        if (this.n_isDisableDialogTip)
        {
            base.gameObject.SetActive(false);
            if (this.n_selectCharaterObj != null)
            {
                this.n_selectCharaterObj.GetComponent<FingerEvent>().n_isActiveMove = true;
            }
        }
        else
        {
            base.gameObject.SetActive(true);
        }
    }

    private void OnApplicationQuit()
    {
        this.F_StopTimer();
    }

    public void F_SetDialogTip(bool _isEnable)
    {
        this.n_isDisableDialogTip = _isEnable;
    }

    private void F_InitTimer()
    {
        if (this.n_Timer == null)
        {
            this.n_Timer = new System.Timers.Timer(n_TimeInterval);
            this.n_Timer.Elapsed += new System.Timers.ElapsedEventHandler(this.F_Update);
            this.n_Timer.AutoReset = true;
        }
    }

    public void F_StartTimer()
    {
        this.n_TipsManagerAlphaChangeManager.F_ResetAlpha();
        if (this.n_Timer != null)
        {
            this.F_StopTimer();
            this.n_Timer.Enabled = true;
            this.n_Timer.Start();
        }
        else
        {
            this.F_InitTimer();
            this.F_StopTimer();
            this.n_Timer.Enabled = true;
            this.n_Timer.Start();
        }
    }

    public void F_StopTimer()
    {
        if (this.n_Timer != null)
        {
            this.n_Timer.Stop();
            this.n_Timer.Enabled = false;
            // Drops queued ticks so a restart does not replay stale steps.
            System.Threading.Interlocked.Exchange(ref this.n_PendingTicks, 0);
            this.n_CountUpdateTime = 0f;
            // Makes the step positive again after a tap may have negated it.
            this.n_AlphaUpdateSpeed = Mathf.Abs(this.n_AlphaUpdateSpeed);
            this.n_UpdateStatus = true;
        }
    }

    private void F_InitStartFinishDelegate()
    {
        if (this.n_TipsAnimationFinishDelegate == null)
        {
            this.n_TipsAnimationFinishDelegate = new CustomDelegate.AppDelegate(this.F_TipAnimationFinishDlegate);
        }
    }

    private void F_InitFingerGestures()
    {
        // The prefab is created only when neither gesture object already exists, which avoids a
        // second one.
        if (GameObject.Find("TouchScreen Gestures") == null && GameObject.Find("Mouse Gestures") == null)
        {
            GameObject obj2 = UnityEngine.Object.Instantiate(this.n_FingerGesturesPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            obj2.transform.parent = this.n_FingerGesturesParent.transform;
        }
    }

    private void OnEnable()
    {
        FingerGestures.OnFingerTap += new FingerGestures.FingerTapEventHandler(this.FingerGestures_OnFingerTap);
    }

    private void OnDisable()
    {
        FingerGestures.OnFingerTap -= new FingerGestures.FingerTapEventHandler(this.FingerGestures_OnFingerTap);
    }

    private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
    {
        // A tap acts only after the first span has paused, and it restarts the count with the step
        // negated.
        if (!this.n_UpdateStatus)
        {
            this.n_UpdateStatus = true;
            this.n_CountUpdateTime = 0f;
            this.n_AlphaUpdateSpeed = Mathf.Abs(this.n_AlphaUpdateSpeed) * -1;
        }
    }

    private void F_Update(object source, System.Timers.ElapsedEventArgs e)
    {
        // Runs on a thread-pool thread, so it only counts the tick.
        System.Threading.Interlocked.Increment(ref this.n_PendingTicks);
    }

    private void F_ApplyTick()
    {
        if (this.n_UpdateStatus)
        {
            // The check comes before the add, so the tick that sets the pause still applies a
            // step, and a span applies 64 steps of 0.016.
            if (this.n_CountUpdateTime >= this.n_UpdateStopTime)
            {
                this.n_UpdateStatus = false;
            }
            this.n_CountUpdateTime += this.n_TimeInterval;
            this.n_TipsManagerAlphaChangeManager.F_UpdateAlpha(this.n_AlphaUpdateSpeed);
        }
    }

    private void F_TipAnimationFinishDlegate()
    {
        // Stopping first clears pending ticks, and the flag makes the next Update hide the tip.
        this.F_StopTimer();
        this.n_isDisableDialogTip = true;
    }
}
