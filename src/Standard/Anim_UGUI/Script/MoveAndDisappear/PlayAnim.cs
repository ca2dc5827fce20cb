/*
 * Plays a sprite-atlas frame animation on this object. playAnim adds a UISpriteAnimation at
 * n_playSpeed fps and records the atlas's last sprite name, plus sprite n_NameChange's name when
 * that index is positive. Update then destroys the object once the last sprite is displayed. It
 * also calls the manager's MoveAndDisappearCtrl.setMamagerNextStep once when the marked sprite
 * shows.
 */
using UnityEngine;

public class PlayAnim : MonoBehaviour {
	public GameObject m_manager;
	public int n_playSpeed;
	private UISprite UISpr_Object;
	private UISprite ui;
	private string srt_lastName;
	private string str_NameChange;
	public int n_NameChange;
	private bool b_PlayAnim;
	private bool IsCalltoNextStep;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(b_PlayAnim)
		{
			if(ui.spriteName == srt_lastName)
			{
				Destroy(this.gameObject);
			}
			// IsCalltoNextStep keeps the manager call to one per animation. It is set only when
			// m_manager exists.
			if(ui.spriteName == str_NameChange && n_NameChange >0 && IsCalltoNextStep == false)
			{
				if(m_manager != null)
				{
					m_manager.GetComponent<MoveAndDisappearCtrl>().setMamagerNextStep();
					IsCalltoNextStep = true;
				}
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
		// For an atlas of 10 sprites this reads the name at index 9.
		srt_lastName = ui.atlas.spriteList[UISpr_Object.atlas.spriteList.Count-1].name;
		if(n_NameChange>0)
		str_NameChange = ui.atlas.spriteList[n_NameChange].name;
	}
}
