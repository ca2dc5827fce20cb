/*
 * Shows an MP regeneration countdown. Each frame it reads current and maximum MP. While MP is
 * below maximum, a two-second countdown, stepped once per second of Time.fixedTime, adds one MP
 * through the player record when it reaches zero. The remaining seconds are written to the
 * CountDownTime label as "Mp:  HH:MM:SS".
 */
using UnityEngine;

public class CountDownCrl : MonoBehaviour {
    public GameObject CountDownTime;
    /// <summary>
    /// Length of one regeneration cycle in seconds; f_ShowTime counts down from it.
    /// </summary>
    private float f_ConstantShowTime = 2f;
    private float f_ShowTime;
    /// <summary>
    /// Time of the last step; 0 means the countdown hasn't started yet.
    /// </summary>
    private float f_PreTime;
    private GameObject m_DBManager;
    private int n_playerMpNow;
    private int n_playerMpMax;
	// Use this for initialization
	void Start () {
        m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
        f_ShowTime = f_ConstantShowTime;
	}
	
	// Update is called once per frame
	void Update () {
        n_playerMpNow = m_DBManager.GetComponent<DBManager>().m_PlayerDB.F_getPlayerMp();
        n_playerMpMax = m_DBManager.GetComponent<DBManager>().m_PlayerDB.F_getPlayerMpMax();

        if (n_playerMpNow < n_playerMpMax)
        {
            // The f_PreTime > 0 test keeps the first frame from stepping before a start time is
            // recorded.
            if (Time.fixedTime - f_PreTime >= 1 && f_ShowTime > 0 && f_PreTime > 0)
            {
                f_PreTime = Time.fixedTime;
                f_ShowTime--;
                if (f_ShowTime <= 0)
                {
                    // Trace: f_ShowTime 2 becomes 1 after a second, then 0 after another, which
                    // adds one MP.
                    m_DBManager.GetComponent<DBManager>().m_PlayerDB.F_ChangePlayerMp(1);                     
                }
            }
            else if (f_PreTime == 0)
            {
                // If fixedTime is still 0 here, the start stays unrecorded and this branch runs
                // again next frame.
                f_PreTime = Time.fixedTime;
            }
            else if (f_ShowTime <= 0 && n_playerMpNow != n_playerMpMax)
            {
                // Reached on the frame after the MP was added. f_PreTime still holds the time of
                // the last step, so the next step comes one second after it and a full cycle takes
                // two seconds.
                f_ShowTime = f_ConstantShowTime;
            }
            // f_ShowTime only ever holds whole numbers from 2 down to 0, so its string parses as
            // an int, e.g. 2 shows "Mp:  00:00:02".
            CountDownTime.GetComponent<UILabel>().text = "Mp:  " + TimeProcessFunction(f_ShowTime.ToString());            
        }
        else if (n_playerMpNow == n_playerMpMax && CountDownTime.GetComponent<UILabel>().text == "Mp:  00:00:00")
        {
            // Reached only when MP equals the maximum and the label already reads zero; MP above
            // the maximum matches neither branch and leaves the label unchanged.
            print("OK_______OK________");
            CountDownTime.GetComponent<UILabel>().text = "Mp:  " + TimeProcessFunction("0");
        }
	    
	}
    /// <summary>
    /// Produces padded HH:MM:SS, e.g. 3725 gives "01:02:05", and anything under an hour starts with
    /// "00:".
    /// </summary>
    private string TimeProcessFunction(string TimeSecond)
    {
        string TimeProcess = "0";
        int value = int.Parse(TimeSecond);
        if (value >= 3600)
        {
            int H_value = value / 3600;
            int M_value = (value % 3600) / 60;
            int S_value = value % 60;
            if (H_value >= 10)
            {
                if (M_value >= 10)
                {
                    if (S_value >= 10)
                    {
                        TimeProcess = H_value + ":" + M_value + ":" + S_value;
                    }
                    else
                    {
                        TimeProcess = H_value + ":" + M_value + ":0" + S_value;
                    }
                }
                else
                {
                    if (S_value >= 10)
                    {
                        TimeProcess = H_value + ":0" + M_value + ":" + S_value;
                    }
                    else
                    {
                        TimeProcess = H_value + ":0" + M_value + ":0" + S_value;
                    }
                }
            }
            else
            {
                if (M_value >= 10)
                {
                    if (S_value >= 10)
                    {
                        TimeProcess = "0" + H_value + ":" + M_value + ":" + S_value;
                    }
                    else
                    {
                        TimeProcess = "0" + H_value + ":" + M_value + ":0" + S_value;
                    }
                }
                else
                {
                    if (S_value >= 10)
                    {
                        TimeProcess = "0" + H_value + ":0" + M_value + ":" + S_value;
                    }
                    else
                    {
                        TimeProcess = "0" + H_value + ":0" + M_value + ":0" + S_value;
                    }
                }
            }
        }
        else
        {
            int M_value = (value / 60);
            int S_value = (value - ((value / 60) * 60));
            if (M_value >= 10)
            {
                if (S_value >= 10)
                {
                    TimeProcess = "00:" + M_value + ":" + S_value;
                }
                else
                {
                    TimeProcess = "00:" + M_value + ":0" + S_value;
                }
            }
            else
            {
                if (S_value >= 10)
                {
                    TimeProcess = "00:0" + M_value + ":" + S_value;
                }
                else
                {
                    TimeProcess = "00:0" + M_value + ":0" + S_value;
                }
            }
        }
        return TimeProcess;
    }
}
