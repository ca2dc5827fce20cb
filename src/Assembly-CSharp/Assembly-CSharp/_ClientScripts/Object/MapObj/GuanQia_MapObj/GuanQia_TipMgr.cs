/*
 * Shows a tip label over a backing sprite, then fades both out over about a second. F_SetFont_Tip
 * resets both alphas to 1, shows the objects and enables a 100 ms System.Timers.Timer. Each tick
 * only sets bSwitch, and Update turns that flag into one fade step on the main thread, where Unity
 * objects may be touched.
 */
using UnityEngine;
using System.Threading;
using System.Timers;
using Mono.Data.Sqlite;

public class GuanQia_TipMgr : MonoBehaviour
{
    System.Timers.Timer m_TimeControler;
    /// <summary>
    /// Set from the timer's thread and cleared in Update, so several ticks between frames collapse
    /// into a single fade step.
    /// </summary>
    bool bSwitch = false;
    public GameObject Font_Tip;
    public GameObject Sprite_Tip;

    void Start()
    {
        init();
    }

    void Update()
    {
        if (bSwitch)
        {
            bSwitch = false;
            ChangeAlphaByTime();
        }
    }

    void OnDestroy()
    {
        // Stops ticks from continuing after this object is destroyed.
        if (m_TimeControler != null)
        {
            m_TimeControler.Stop();
        }
    }
    void init()
    {
        Font_Tip.SetActive(false);
        Sprite_Tip.SetActive(false);

        if (m_TimeControler == null)
        {
            // The timer repeats every 100 ms until stopped; it starts disabled, and F_SetFont_Tip
            // enables it.
            m_TimeControler = new System.Timers.Timer(100);
            m_TimeControler.Elapsed += new ElapsedEventHandler((object sender, ElapsedEventArgs e) =>
            {
                bSwitch = true;
            });
        }
    }

    void ChangeAlphaByTime()
    {
        Sprite_Tip.GetComponent<UISprite>().color = new Color(1, 1, 1, Sprite_Tip.GetComponent<UISprite>().color.a - 0.1f);
        Font_Tip.GetComponent<UILabel>().color = new Color(Font_Tip.GetComponent<UILabel>().color.r, Font_Tip.GetComponent<UILabel>().color.g, Font_Tip.GetComponent<UILabel>().color.b, Font_Tip.GetComponent<UILabel>().color.a - 0.1f);
        // Alpha falls 0.1 per step, so it drops below zero after about eleven steps. Both colours
        // then go back to full alpha so the next tip starts visible, and the timer stops.
        if (Sprite_Tip.GetComponent<UISprite>().color.a < 0)
        {
            Sprite_Tip.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            Font_Tip.GetComponent<UILabel>().color = new Color(Font_Tip.GetComponent<UILabel>().color.r, Font_Tip.GetComponent<UILabel>().color.g, Font_Tip.GetComponent<UILabel>().color.b, 1);
            m_TimeControler.Stop();
            Font_Tip.SetActive(false);
            Sprite_Tip.SetActive(false);
        }
    }
    /// 设置提示字体
    public void F_SetFont_Tip(string str)
    {
        Sprite_Tip.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        Font_Tip.GetComponent<UILabel>().color = new Color(Font_Tip.GetComponent<UILabel>().color.r, Font_Tip.GetComponent<UILabel>().color.g, Font_Tip.GetComponent<UILabel>().color.b, 1);
        Font_Tip.SetActive(true);
        Sprite_Tip.SetActive(true);
        Font_Tip.GetComponent<UILabel>().text = str;
        m_TimeControler.Enabled = true;
    }

}
