/*
 * Shows a swipe hint after the beginner-guide tip is closed. A repeating 2-second timer counts
 * ticks in n_ModifyTimer. The first tick starts the MoveLeft animation, and the second hides the
 * hint and stops the timer. System.Timers raises Elapsed on a pool thread, so the tick only bumps
 * a counter and Update makes all the Unity calls.
 */
using UnityEngine;

public class SelectCharacterTipsManager : MonoBehaviour
{
		public GameObject n_TipsAnimation;
		public System.Timers.Timer n_Timer;
		private int n_ModifyTimer;
		public BeginnerGuide_TipsManager2 n_BeginnerGuideTipsManager2;
		DBManager n_DBManager;

		// Use this for initialization
		void Start ()
		{
				n_DBManager = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ();
				string aString = n_DBManager.F_GetStrById (400);
				// The guide tip text is loaded from DBManager string id 400.
				n_BeginnerGuideTipsManager2.F_ChangeText (aString);
				n_ModifyTimer = 0;
				n_Timer = new System.Timers.Timer (2000);
				n_Timer.Elapsed += new System.Timers.ElapsedEventHandler (OnTimer);
				n_Timer.AutoReset = true;
		}

		void OnEnable ()
		{
				n_TipsAnimation.active = false;
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Starts the hint only once. The counter is still 0, the guide is hidden and the
				// hint is not yet showing.
				if (!n_BeginnerGuideTipsManager2.gameObject.activeSelf && n_ModifyTimer == 0 && !n_TipsAnimation.activeSelf) {
						n_Timer.Enabled = true;
						n_TipsAnimation.active = true;
				}
				// While the count is 1, Play is called every frame until the next tick.
				if (n_ModifyTimer == 1) {
						n_TipsAnimation.GetComponent<Animation> ().Play ("MoveLeft");
				} else if (n_ModifyTimer == 2) {
						n_TipsAnimation.GetComponent<Animation> ().Stop ();
						n_TipsAnimation.active = false;
						n_Timer.Enabled = false;
				}
		}

		void OnTimer (object source, System.Timers.ElapsedEventArgs e)
		{
				n_ModifyTimer++;
		}
}
