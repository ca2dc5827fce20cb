/*
 * Runs callbacks after a delay measured in real time since startup. The static Do overloads and
 * DoQuit create a host GameObject when no instance is set, store it as the shared instance, and
 * queue entries into a static list through SetDelayDo. Update fires at most one due entry per
 * frame, and only in play mode.
 */
using UnityEngine;

using System;


using System.Collections.Generic;



[AddComponentMenu("LORMEREX/Common/Delay Do")]

[ExecuteInEditMode]
public class DelayDo : MonoBehaviour
{



	/// <summary>
	/// 延时执行
	/// </summary>
	private static DelayDo instance;            // 延时执行处理器 
	private bool endToDestroy = false;

	public delegate void OnDelayDo();		//委托声明

	/// <summary>
	/// Static, so queued entries are shared by every DelayDo and are kept even when the host object
	/// is destroyed.
	/// </summary>
	private static List<Delay> delays = new List<Delay>();

	void Start()

	{

		instance = this;

	}



	void Update()

	{

		if (delays.Count > 0)

		{

			for(int i = 0; i < delays.Count; i++)
			{
				Delay d = delays[i];
				// Real time ignores Time.timeScale; with tmBegin 10 and tmDelay 2, the entry fires
				// once the real time reaches 12.
				if (Time.realtimeSinceStartup - d.tmBegin >= d.tmDelay && d.onDelay != null && Application.isPlaying)
				{
                        try
                        {
                            d.onDelay();
                            // The break that follows ends the loop after this removal, so the
                            // shifted indexes are never read in the same frame.
                            delays.RemoveAt(i);
														if(endToDestroy && delays.Count == 0)
														{
															this.enabled = false;
															DestroyImmediate(gameObject);
														}
                        }
                        catch (Exception e)
                        {
                            Debug.Log(e);
                            // A throwing callback is still removed, so it does not run again on
                            // later frames.
                            delays.RemoveAt(i);
                            break;
                        }
						break;
				}
				if (d.onDelay == null)
				{
					delays.RemoveAt(i);
					break;
				}

			}

		}

	}



	public void SetDelayDo(float tmDelay, OnDelayDo delayfuc)
	{
		Delay delay = new Delay();
		delay.tmBegin = Time.realtimeSinceStartup;
		delay.tmDelay = tmDelay;
		delay.onDelay = delayfuc;

		delays.Add(delay);
	}

	public static void Do(float delay, OnDelayDo delayfuc)
	{

        DelayDo dd = DelayDo.instance;

		if (dd == null)
		{
            GameObject obj = new GameObject("DelayDo");
            dd = obj.AddComponent<DelayDo>();
            DelayDo.instance = dd;
		}
        dd.SetDelayDo(delay, delayfuc);

	}
	public static void Do(float delay, OnDelayDo delayfuc, bool endToDestroy)
	{
		DelayDo dd = DelayDo.instance;
		if (dd == null)
		{
			GameObject obj = new GameObject("DelayDo");
			dd = obj.AddComponent<DelayDo>();
			DelayDo.instance = dd;
			// endToDestroy only applies when this call creates the host; an existing host keeps
			// its own setting.
			dd.endToDestroy = endToDestroy;
		}
		dd.SetDelayDo(delay, delayfuc);
		
	}
	
	/// <summary> 关闭窗口 </summary>
	public static void DoQuit(float delay )
	{ 
		DelayDo dd = DelayDo.instance;
		if (dd == null)
		{
			GameObject obj = new GameObject("DelayDo");
			dd = obj.AddComponent<DelayDo>();
			DelayDo.instance = dd;
		}
		dd.SetDelayDo(delay,  Application.Quit);
	}

	public void clear()
	{
		delays.Clear ();
	}

	public class Delay
	{
		public float			tmBegin;
        public float		tmDelay;
        public OnDelayDo	onDelay;
	}
	

}
