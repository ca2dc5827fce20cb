/*
 * Plays a stamp's sprite animation once and reports its progress. Start gives the center stamp a
 * win or lost atlas from the fight result; other stamps get theirs through F_SetResult. Update
 * does nothing until playAnim adds the animation and records the frames to watch. A chosen middle
 * frame tells the manager to take its next step, and the last frame hands over to StampOn and
 * removes both components.
 */
using UnityEngine;

public class StampOnAnim : MonoBehaviour {
	public GameObject m_manager;
	public int n_playSpeed;
	public UIAtlas winAtlas;
	public UIAtlas lostAtlas;

	public GameObject m_FightingAllViewCtrl;
	private FightingAllViewCtrl script_FightingAllViewCtrl;

	private UISprite UISpr_Object;
	private UISprite ui;
	private string srt_lastName;
	private string str_NameChange;
	public int n_NameChange;
	private bool b_PlayAnim;
	public bool IsCenterStamp=false;
	// Use this for initialization
	void Start () {
		if(script_FightingAllViewCtrl == null)
		{
			script_FightingAllViewCtrl = m_FightingAllViewCtrl.GetComponent<FightingAllViewCtrl>();
		}

		if(IsCenterStamp == true)
		{
			if(script_FightingAllViewCtrl.F_getIsWin() == true)
			{
				this.GetComponent<UIFilledSprite>().atlas = winAtlas;
			}
			else
			{
				this.GetComponent<UIFilledSprite>().atlas = lostAtlas;
			}
		}
		else
		{

		}

	}
	
	// Update is called once per frame
	void Update () {
		if(b_PlayAnim)
		{
			// Once the atlas's final sprite shows, the animation and this script are destroyed, so
			// the clip plays only once.
			if(ui.spriteName == srt_lastName)
			{
				b_PlayAnim = false;
				this.gameObject.GetComponent<StampOn>().playNextStep();
				Destroy(this.gameObject.GetComponent<UISpriteAnimation>());
				Destroy(this.gameObject.GetComponent<StampOnAnim>());
			}
			if(ui.spriteName == str_NameChange && n_NameChange >0)
			{
				m_manager.GetComponent<MoveAndDisappearCtrl>().setMamagerNextStep();
				// Clearing the name stops the manager step from firing again while that frame
				// stays shown.
				str_NameChange = null;
			}
		}
	}

	public void playAnim()
	{
		b_PlayAnim = true;
		this.gameObject.AddComponent("UISpriteAnimation");
		UISpriteAnimation _anim = this.gameObject.GetComponent<UISpriteAnimation>();
		_anim.framesPerSecond = n_playSpeed;
		UISpr_Object = this.gameObject.GetComponent<UISprite>();
		ui = this.gameObject.GetComponent<UISprite>();
		// With twelve sprites in the atlas, index 11 marks the end.
		srt_lastName = ui.atlas.spriteList[UISpr_Object.atlas.spriteList.Count-1].name;
		if(n_NameChange>0)
		str_NameChange = ui.atlas.spriteList[n_NameChange].name;
	}

	public void F_SetResult(bool _IfWin)
	{
		// The center stamp's atlas comes from the fight result in Start, so a result passed in
		// here does not change it.
		if(IsCenterStamp == true)
		{
			return;
		}

		if(true == _IfWin)
		{
			this.GetComponent<UIFilledSprite>().atlas = winAtlas;
		}
		else
		{
			this.GetComponent<UIFilledSprite>().atlas = lostAtlas;
		}
	}


}
