/*
 * Floating text for item effects. F_SetFontText looks up a string by a fixed id for each
 * Em_showFont value and puts it on FontObj's label. F_IsPlayAnim shows the object, plays a sound
 * and starts the motion. Update lifts FontObj for 30 frames, then resets its position and hides
 * the object.
 */
using UnityEngine;

public class itemShowFontPre: MonoBehaviour {
		
	public enum Em_showFont
	{
		none = 0,	 
	 	addMp50Percent = 1,		//增加50%的魔力
	    addMp100Percent = 2,	//增加100%的魔力
 		MinusMp10Percent = 3,	//减少10%的魔力
		addHp50Percent = 4,		//增加50%的生命
		addHp100Percent = 5,	//增加100%生命
		MinusOneHp = 6,			//减少1点生命
		GoldTree = 7			//银树动画
	};
	
	
	private int n_TimeCtl = 0;
	
	public GameObject FontObj;
	public bool IsPlayAnim = false;
	
	private GameSoundManager script_GameSoundManager;
	
	void Start () 
	{
		script_GameSoundManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
	}
	
	void Update () 
	{
		if (IsPlayAnim)
		{
			FontObj.transform.Translate(Vector3.up * Time.deltaTime * 0.05f);
			
			n_TimeCtl ++;
			// The count is in frames, so the text lasts 30 frames whatever the frame rate.
			if (n_TimeCtl >= 30)
			{
				n_TimeCtl = 0;
				// FontObj is reset at the end rather than at the start, so each new play begins
				// from its local origin.
				FontObj.transform.localPosition = new Vector3(0,0,0);
				
				IsPlayAnim = false;
				gameObject.SetActiveRecursively(false);
			}
			
		}
	}
	
	//设置文字信息
	public void F_SetFontText(Em_showFont n_showFont )
	{
		 
		DBManager sc_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		
		// none and GoldTree match no branch, so the label keeps its previous text.
		if(n_showFont == Em_showFont.addMp50Percent)
		{
			FontObj.GetComponent<UILabel>().text = sc_DBManager.F_GetStrById(223);
		}else if(n_showFont == Em_showFont.addMp100Percent)
		{
			FontObj.GetComponent<UILabel>().text = sc_DBManager.F_GetStrById(224);
		}else if(n_showFont == Em_showFont.MinusMp10Percent)
		{
			FontObj.GetComponent<UILabel>().text = sc_DBManager.F_GetStrById(227);
		}else if(n_showFont == Em_showFont.addHp50Percent)
		{
			FontObj.GetComponent<UILabel>().text = sc_DBManager.F_GetStrById(230);
		}else if(n_showFont == Em_showFont.addHp100Percent)
		{
			FontObj.GetComponent<UILabel>().text = sc_DBManager.F_GetStrById(225);
		}else if(n_showFont == Em_showFont.MinusOneHp)
		{
			FontObj.GetComponent<UILabel>().text = sc_DBManager.F_GetStrById(226);
		}
	}
	
	//播放动画
	public void F_IsPlayAnim()
	{
		gameObject.SetActiveRecursively(true);
		IsPlayAnim = true;
		
		// This looks GameSoundManager up afresh. On a first activation, Start has not yet run to
		// fill script_GameSoundManager.
		GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>().F_PlayBtnPressEff(music_btnEffectType.Recharge);
	}
	
	
	
}
