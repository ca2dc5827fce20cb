/*
 * Makes a UIFilledSprite blink. A System.Timers timer flips n_beChange every 200 ms on its own
 * thread, and Update on the main thread shows the sprite while the flag is false and hides it
 * while it is true. F_StartAnimation sets the flag to false so the sprite starts visible, and
 * F_StopAnimation hides the sprite and disables the timer.
 */
using UnityEngine;

public class BeginnerGuide_TipsAnimationManager : MonoBehaviour
{
    private System.Timers.Timer n_Timer = null;
    private bool n_beStartAnimation = false;
    private bool n_beChange = true;

    public void F_StartAnimation()
    {
        this.n_beChange = false;
        this.n_Timer = new System.Timers.Timer(200.0);
        this.n_Timer.Elapsed += new System.Timers.ElapsedEventHandler(this.F_TipsAnimationUpdate);
        this.n_Timer.AutoReset = true;
        this.n_Timer.Enabled = true;
        this.n_beStartAnimation = true;
    }

    public void F_StopAnimation()
    {
        this.n_beStartAnimation = false;
        base.GetComponent<UIFilledSprite>().enabled = false;
        if (this.n_Timer != null)
        {
            this.n_Timer.Enabled = false;
        }
    }

    private void Update()
    {
        if (this.n_beStartAnimation)
        {
            if (this.n_beChange)
            {
                base.GetComponent<UIFilledSprite>().enabled = false;
            }
            else
            {
                base.GetComponent<UIFilledSprite>().enabled = true;
            }
        }
    }

    private void F_TipsAnimationUpdate(object source, System.Timers.ElapsedEventArgs e)
    {
        if (this.n_beChange)
        {
            this.n_beChange = false;
        }
        else
        {
            this.n_beChange = true;
        }
    }
}
