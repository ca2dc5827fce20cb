/*
 * Holds references to the shared managers, keeps its object alive across scenes and starts the
 * bottom bar on ShouYe.
 */
using UnityEngine;
using System;

public class ControlManager:MonoBehaviour {
	public	DBManager		m_DBMgr;
	public	NetManager		m_NetMgr;
	public	AtlasManager	m_AtlasMgr;
	public	AlertMgr        m_AlertMgr;
	public	EventManager	m_EventMgr;
	public GameSoundManager		m_SoundMgr;

	public UnderBarNew_BtnMgr.showBtn_type mGshowBtn_type;

	void Start () {
		// 在整个游戏生命周期中，这些mono不会被Destory

		DontDestroyOnLoad(this.gameObject);
	
		mGshowBtn_type = UnderBarNew_BtnMgr.showBtn_type.ShouYe;
	}

	void Update()
	{
		// Forces a collection every 50th frame, for example frames 50, 100 and 150.
		if ((Time.frameCount % 50) == 0) {

			GC.Collect();	
		}
	}
}
