/*
 * Formats a count of seconds, given as a numeric string, into an HH:MM:SS string with each field
 * padded to two digits.
 */
using UnityEngine;

public class CountDown : MonoBehaviour {
    private int n_ShowTime = 0;
	// Use this for initialization
	void Start ()
    {
	    
	}

    /// <summary>
    /// int.Parse throws on text that isn't an integer; the "0" start value is always replaced by
    /// one of the branches.
    /// </summary>
    private string TimeProcessFunction(string TimeSecond)
    {
        string TimeProcess = "0";
        int value = int.Parse(TimeSecond);
        // From one hour up, hours, minutes and seconds are split by division and remainder, e.g.
        // 3725 gives 1, 2 and 5 and so "01:02:05"; hours of 100 or more print with all their
        // digits.
        if (value >= 3600)
        {
            int H_value = value / 3600;
            int M_value = (value % 3600) / 60;
            int S_value = value % 60;
            // Each of the eight branches adds a leading zero to exactly the fields below 10.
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
            // Below an hour the hour field is a literal "00" and minutes can't exceed 59, e.g. 125
            // gives "00:02:05".
            int M_value = (value / 60);
            // Equals value % 60 for non-negative input.
            int S_value = (value - ((value / 60)*60));
            if (M_value >= 10)
            {
                if (S_value >= 10)
                {
                    TimeProcess = "00:"+ M_value + ":" + S_value;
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
