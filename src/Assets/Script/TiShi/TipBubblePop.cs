/*
 * Shows a text bubble whose background grows to fit its text. F_ShowTip parses a "width,stringId"
 * parameter and stores how to notify the caller. Start then starts the hide timer and lays out the
 * label and background from those values, so values passed after Start are not applied. When the
 * timer fires it only raises the hide flag; the next Update reports -1 to the caller and destroys
 * the bubble on the main thread.
 */
using UnityEngine;
using System.Timers;

public class TipBubblePop : ITipBase
{
	private int TextW;
	private float TextSize = 22;
	
	private float BackW = 120;
	
	public UILabel PopInfo;
	public UISlicedSprite BackImg;
	public UISprite PointImg;
	
	private int InfoRow;
	
	private string infoStr = string.Empty;
	
	private int infoId;
	
	private DBManager m_DBMgr;
	
	public override void F_ShowTip(string par = "",GameObject CallObj = null,string Fun = "")
	{
		m_CallObj = CallObj;
		m_CallFun = Fun;
		// Values are taken only when the parameter splits into exactly two parts; otherwise the
		// defaults stay (width 120, string id 0). Non-numeric parts make Parse throw.
		string[] pars = par.Split(new char[]{','});
		if(pars.Length == 2)
		{
			BackW = float.Parse(pars[0]);
			infoId = int.Parse(pars[1]);	
		}
	}
	
	public override void F_ShowTip(string par = "", CustomDelegate.TipsRetrunDelegate CallBackDeleGate = null)
	{
		m_CallBackDeleGate = CallBackDeleGate;
		string[] pars = par.Split(new char[]{','});
		if(pars.Length == 2)
		{
			BackW = float.Parse(pars[0]);
			infoId = int.Parse(pars[1]);	
		}
	}
	
	void Start()
	{
		m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		initTime();
		showTipInfo();
	}

	void Update()
	{
		if(m_IsCanHide == true)
		{
			if(m_CallObj != null)
			{
				m_CallObj.SendMessage(m_CallFun,-1);
			}
			else if(m_CallBackDeleGate != null)
			{
				m_CallBackDeleGate(-1);
			}
			Destroy(gameObject);
		}
	}
	
	public void theout(object source,ElapsedEventArgs e)
	{
		m_IsCanHide = true;
		// AutoReset is true, so the timer disables itself here to fire only once.
		m_HideTime.Enabled = false;
	}
	
	void initTime()
	{
		m_HideTime = new System.Timers.Timer(m_HideScend);
		m_HideTime.Elapsed += new ElapsedEventHandler(theout);
		m_HideTime.AutoReset = true;
		m_HideTime.Enabled = true;
	}
	
	void showTipInfo()
	{
		infoStr = m_DBMgr.F_GetStrById(infoId);
		// The width is clamped to at least 120, so TextW is at least 105 and onRow at least 5,
		// which keeps the division below from being by zero.
		if(BackW < 120)
		{
			BackW = 120;
		}
		TextW = (int)(BackW - 15);
		// Example: width 200 gives TextW 185 and (int)(185/19) = 9 characters per row. A
		// 20-character string gives 2.22, truncated to 2 rows, and the fraction above 0.01 adds a
		// third row.
		float onRow = (int)(TextW/(TextSize - 3));
		float infoRowTmax = (infoStr.Length)/onRow;
		InfoRow = (int)infoRowTmax;
		infoRowTmax -= InfoRow;
		
		if(infoRowTmax > 0.01)
		{
			InfoRow ++;
		}
		
		if(InfoRow <1)
		{
			InfoRow = 1;
		}

		PopInfo.lineWidth = TextW;
		PopInfo.transform.localPosition = new Vector3( - (TextW/2), PopInfo.transform.localPosition.y, PopInfo.transform.localPosition.z);
		PopInfo.transform.localScale	= new Vector3(TextSize, TextSize, 0);
		
		PopInfo.text = infoStr;
		
		// The height is rows times text size plus 20, so three rows give 3*22+20 = 86.
		BackImg.transform.localScale = new Vector3(BackW, (InfoRow*TextSize + 20), 0);
	}
}
