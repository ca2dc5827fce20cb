/*
 * Plays a frame animation on one sprite through an AnimHandle. At Start the handle is given the
 * target sprite, a playback speed and the atlases in inspector order. F_PlayAnim starts it and
 * passes play_stepAnim by name, with this object, as the callback. The callback hides the sprite
 * when the frame index equals n_finalFrame.
 */
using UnityEngine;

public class GuanQiaBG_AnimHandle : MonoBehaviour {

    public UISprite TagetSprj;
    private AnimHandle m_playAnimHandle = new AnimHandle();

    public int n_playAnim_Speed = 12;

    public UIAtlas[] UIAtlasAnim;
    public int n_finalFrame = 1;
	// Use this for initialization
	void Start () {
        this.InitAnim();
	}
	
	// Update is called once per frame
	void Update () {
        this.m_playAnimHandle.F_Update();
	}

    private void InitAnim()
    {
        this.m_playAnimHandle.F_SetPlayAnimObj(this.TagetSprj);
        this.m_playAnimHandle.AnimPlaySpeed = this.n_playAnim_Speed;
        int nSize = this.UIAtlasAnim.Length;
        for (int i = 0; i < nSize; i++)
        {
            this.m_playAnimHandle.F_AddAnimAtlas(this.UIAtlasAnim[i]);
        }
    }

    public void F_PlayAnim()
    {
        this.m_playAnimHandle.F_StartPlayAnim(true, false, this.gameObject, "play_stepAnim");
    }

    private void play_stepAnim()
    {
        // Reaching the configured frame index disables the sprite, which ends the visible
        // animation on that frame.
        if (this.m_playAnimHandle.AnimPlayIndex == this.n_finalFrame)
        {
            this.TagetSprj.GetComponent<UISprite>().enabled = false;
        }
    }

    public void F_SetTagetSprjEnable(bool bEnable)
    {
        this.TagetSprj.enabled = bEnable;
    }
}
