/*
 * Shows the player's arena rank, score, challenge count and a mm:ss countdown until challenges
 * regain. A System.Timers.Timer ticks once a second off the main thread and only counts pending
 * ticks; Update drains them, lowers mSecond and redraws. Server replies just set flags that Update
 * applies by reading the arena database.
 */
using UnityEngine;

public class ArenaPlayerStatusBoard : MonoBehaviour {

	public UILabel currentRank;
	public UILabel currentScore;
	public UILabel challengeCount;
	public UILabel regainTime;

	private System.Timers.Timer m_Timer;

	private int mSecond;

	/// <summary>
	/// Incremented by the timer thread and swapped back to zero in Update, so ticks that pile up
	/// between frames are all applied.
	/// </summary>
	private int mPendingTicks;

	private CustomDelegate.AppDelegate n_AppDelegate;
	bool isChallengeRespondent = false;
	bool isRegainRespondent = false;

    /// <summary>
    /// Once true, Show with arguments no longer starts a countdown or requests the regain time.
    /// </summary>
    public bool regainReset { get; set; }

	void Update()
	{
		int ticks = System.Threading.Interlocked.Exchange(ref mPendingTicks, 0);
		if (ticks > 0)
		{
			// Example: mSecond 65 with two pending ticks becomes 63 and is drawn as 01:03.
			mSecond -= ticks;
			UpdateTime();
			if (mSecond <= 0)
			{
				mSecond = 0;
				m_Timer.Enabled = false;
			}
		}
		if (isChallengeRespondent)
		{
			isChallengeRespondent = false;
			challengeCount.text = ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.playerBattler.challengeCount;
		}
		if (isRegainRespondent)
		{
			isRegainRespondent = false;
			// int.Parse throws if the stored regain time is not a whole number.
			mSecond = int.Parse(ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.playerBattler.regainTime);
			challengeCount.text = ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.playerBattler.challengeCount;
			CountDown();
		}
	}

	public void Show(int rank, string score, string challenge, string regain)
	{
		currentRank.text = rank.ToString();
		currentScore.text = score;
		challengeCount.text = challenge;
        if (!regainReset)
        {
            if (string.IsNullOrEmpty(regain))
            {
                n_AppDelegate = new CustomDelegate.AppDelegate(OnRegainResponse);
                ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.SendRequestAsync(ArenaViewHandle.ViewType.ArenaRegainTime, n_AppDelegate, string.Empty);
            }
            else
            {
                mSecond = int.Parse(regain);
                CountDown();
            }
            regainReset = true;
        }
	}

	public void Show()
	{
		n_AppDelegate = new CustomDelegate.AppDelegate(OnChallengeResponse);
		ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.SendRequestAsync(ArenaViewHandle.ViewType.ArenaChallengeCount, n_AppDelegate, string.Empty);
	}

	private void UpdateTime()
	{
		if (mSecond > 0)
		{
			// Hours are not shown, so 3700 seconds displays as 01:40.
			System.TimeSpan span = new System.TimeSpan(0, 0, 0, mSecond, 0);
			string z = string.Empty;
			string zz = string.Empty;

			if (span.Minutes <= 9)
			{
				z = "0";
			}

			if (span.Seconds <= 9)
			{
				zz = "0";
			}
			
			regainTime.text =
				z +
					span.Minutes +
					":" +
					zz +
					span.Seconds;
		}
		else
		{
			// Reaching zero also requests a new challenge count; Update then stops the timer.
			regainTime.text = "00:00";
			n_AppDelegate = new CustomDelegate.AppDelegate(OnChallengeResponse);
			ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.SendRequestAsync(ArenaViewHandle.ViewType.ArenaChallengeCount, n_AppDelegate, string.Empty);
		}
	}

	private void CountDown()
	{
		if (m_Timer == null)
		{
			m_Timer = new System.Timers.Timer(1000);
			m_Timer.Elapsed += new System.Timers.ElapsedEventHandler(CheckTime);
			m_Timer.AutoReset = true;
		}
		
		m_Timer.Enabled = true;
	}


	private void CheckTime(object source, System.Timers.ElapsedEventArgs e)
	{
		// Interlocked because Elapsed runs on a thread-pool thread, where Unity UI must not be
		// touched.
		System.Threading.Interlocked.Increment(ref mPendingTicks);
	}

	private void OnChallengeResponse()
	{
		isChallengeRespondent = true;
		n_AppDelegate = null;
	}

	private void OnRegainResponse()
	{
		isRegainRespondent = true;
		n_AppDelegate = null;
	}
	
	

}
