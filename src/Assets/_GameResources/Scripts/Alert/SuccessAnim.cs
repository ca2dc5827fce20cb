/*
 * Shows a card's full art and plays a success effect built from the effImg atlases in order, then
 * reports OK to AlertMgr. When there are no atlases it waits m_noAnimWait seconds instead.
 * Playback is driven by Update calling AnimHandle.F_Update, and each frame change calls stepAnim
 * back. The animation ending, the timer, and the skip button all go through endAnim, which reports
 * only once.
 */
using UnityEngine;

//强化、转生成功动画：显示卡牌原画，播放成功特效，播完（或跳过）后以 OK 返回
public class SuccessAnim : MonoBehaviour
{
	public UIFilledSprite CardImg;		//卡牌原画
	public UIFilledSprite eff;			//特效播放层
	public UIAtlas[] effImg;			//特效图集（按播放顺序）
	private bool m_isEnd = false;
	//db
	private AtlasManager m_atlasMgr;
	private AlertMgr m_AlertMgr = null;
	//anim
	private AnimHandle m_playAnimHandle = new AnimHandle();
	private int m_playSpeed = 10;
	private float m_noAnimWait = 1.0f;	//没有特效图集时停留的秒数

	void Start ()
	{
		if (GameSoundManager.getInstance() != null)
		{
			GameSoundManager.getInstance().F_PlayAnimEff(music_AnimSound.strengthen);
		}
	}

	//接受强化、转生后的卡牌ID，显示原画并播放成功特效
	public void F_NewCardSuccess(string nCardId)
	{
		m_atlasMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
		m_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();

		int cardId = int.Parse(nCardId);
		m_atlasMgr.F_ChangeCardAtlas(CardImg.gameObject, m_atlasMgr.GetPicPathByCardId(cardId), AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite, false, false);

		// A null effImg array is treated as zero atlases, which leads to the timed close below.
		int effNum = effImg == null ? 0 : effImg.Length;
		m_playAnimHandle.F_SetPlayAnimObj(eff);
		for (int i = 0; i < effNum; i++)
		{
			m_playAnimHandle.F_AddAnimAtlas(effImg[i]);
		}
		m_playAnimHandle.AnimPlaySpeed = m_playSpeed;
		if (effNum > 0)
		{
			// "stepAnim" is passed by name as the per-frame callback on this object.
			m_playAnimHandle.F_StartPlayAnim(true, false, gameObject, "stepAnim");
		}
		else
		{
			Invoke("endAnim", m_noAnimWait);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		m_playAnimHandle.F_Update();
	}

	//每换一帧回调，播完后结束
	private void stepAnim()
	{
		if (!m_playAnimHandle.F_IsPlaying())
		{
			endAnim();
		}
	}

	//结束动画，关闭弹出框
	private void endAnim()
	{
		// The m_isEnd guard keeps a skip and a natural end from reporting OK twice.
		if (m_isEnd)
		{
			return;
		}
		m_isEnd = true;
		// Cancels a pending timed end so it cannot fire after a skip.
		CancelInvoke("endAnim");
		m_playAnimHandle.F_StopPlayAnim();
		m_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
	}

	//跳过
	private void OnTiaoGuo()
	{
		endAnim();
	}
}
