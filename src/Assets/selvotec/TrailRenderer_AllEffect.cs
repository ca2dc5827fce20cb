/*
 * Keeps a touch marker (tapGameObject) under finger 0 and styles its trail by the player's stored
 * fight effect type. FingerGestures events are subscribed in OnEnable and removed in OnDisable.
 * Screen positions are shifted so that the screen centre becomes the origin, and while the finger
 * is down Update reapplies the last position every tenth frame. F_initTapGameObjectTexture2D
 * styles the trail from the stored type at start. F_SetOtherEffect stores a new type, reports it
 * to the DaoGuan DB and restyles the trail. script_DBManager is found lazily by tag.
 */
using UnityEngine;

public class TrailRenderer_AllEffect : MonoBehaviour
{
	//TapGameObject
	public GameObject	tapGameObject;
	public GameObject	TrailRendererObj;
	public GameObject	Lei_GuanQiuObj;
	public GameObject	Lei_Render_adder;
	public Texture2D	knifeEffect_Texture2D;
	public Texture2D	fireEffect_Texture2D;
	public Texture2D	iceEffect_Texture2D;
	public Texture2D	mineEffect_Texture2D;

	public GameObject[]	HuoEffect;
	public GameObject[]	BingEffect;
	public GameObject[]	LeiEffect;
	int					leiIFCreate = 0;

	/// <summary>
	/// Update reapplies the marker position when its frame counter is a multiple of this value.
	/// </summary>
	private int			nCreatNiZI = 10;
	public GameObject	ParentObject;

	private bool		m_bTapDown;
	private Vector3		m_Vector3;

	private int			Update_Num = 0;
	private DBManager	script_DBManager;
	private GameSoundManager.EM_FightEff effectType;

	void OnEnable() {
		FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
	}

	void OnDisable()
	{
        
		FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
	}

	/// <summary>
	/// Only the first finger counts. The knife type turns the trail on and hides both mine objects;
	/// any other type turns the trail off.
	/// </summary>
	void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		if(0 != fingerIndex)
			return;
		
		// On a 1024x768 screen, a touch at (612, 484) becomes (100, 100), keeping the marker's
		// current z.
		m_Vector3 = new Vector3 (fingerPos.x - Screen.width / 2,
								fingerPos.y - Screen.height / 2,
								tapGameObject.transform.localPosition.z);

		m_bTapDown = true;
		tapGameObject.SetActiveRecursively (true);
		if(script_DBManager.m_PlayerDB.F_getEffectType() == GameSoundManager.EM_FightEff.knife)
		{
			TrailRendererObj.SetActiveRecursively (true);
			Lei_GuanQiuObj.SetActiveRecursively (false);
			Lei_Render_adder.SetActiveRecursively(false);
		}
		else
		{
			TrailRendererObj.SetActiveRecursively (false);
		}
	}

	void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		FindDB ();
		if(0 != fingerIndex)
			return;

		m_bTapDown = false;
		tapGameObject.SetActiveRecursively (false);
	}

	void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
	{
		if(0 != fingerIndex)
			return;

		m_Vector3 = new Vector3 (fingerPos.x - Screen.width / 2,
								fingerPos.y - Screen.height  / 2,
								tapGameObject.transform.localPosition.z);
		setNiZiCreatePos (m_Vector3);
	}

	void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{

		// Drags are ignored while time is slowed or paused. Unlike the other handlers, this one
		// does not filter on finger index.
		if(Time.timeScale < 1.0f)
			return;

		tapGameObject.SetActiveRecursively (true);
		if(script_DBManager.m_PlayerDB.F_getEffectType() == GameSoundManager.EM_FightEff.knife)
		{
			TrailRendererObj.SetActiveRecursively (true);
			Lei_GuanQiuObj.SetActiveRecursively (false);
			Lei_Render_adder.SetActiveRecursively(false);
		}
		
		// Any type other than mine hides the mine objects during a drag.
		if(script_DBManager.m_PlayerDB.F_getEffectType() != GameSoundManager.EM_FightEff.mine)
		{
			Lei_GuanQiuObj.SetActiveRecursively (false);
			Lei_Render_adder.SetActiveRecursively(false);
		}
		if(Application.platform == RuntimePlatform.Android)
		{
			// On Android the position comes from AndroidApi.toAndroidVector3 instead of the centre
			// shift.
			m_Vector3 = AndroidApi.toAndroidVector3(fingerPos.x , fingerPos.y, tapGameObject.transform.localPosition.z);
		}
		else
		{
			m_Vector3 = new Vector3 (fingerPos.x - Screen.width  / 2,
								fingerPos.y - Screen.height / 2 ,
								tapGameObject.transform.localPosition.z);
		}
		
		setNiZiCreatePos (m_Vector3);
	}
	
	void setNiZiCreatePos(Vector3 Ver_Pos)
	{
		tapGameObject.transform.localPosition = Ver_Pos;
	}


	void Start()
	{
		FindDB ();


		F_initTapGameObjectTexture2D ();
	}

	void Update()
	{

		// The counter runs through 1 to 100 and then 0. The position is therefore set on 10, 20,
		// …, 100, and again on 0 in the very next frame.
		Update_Num++;
		if (Update_Num > 100) {
			Update_Num = 0;
		}



		if(m_bTapDown)
		{
			if(Update_Num % nCreatNiZI == 0)
			{
				setNiZiCreatePos(m_Vector3);
			}
		}

	}


	public void F_initTapGameObjectTexture2D()
	{
		FindDB();
		effectType = script_DBManager.m_PlayerDB.F_getEffectType();
		Lei_GuanQiuObj.SetActiveRecursively (false);
		Lei_Render_adder.SetActiveRecursively(false);

		// Default widths, kept by fire, ice and mine here; knife narrows them to 0.04 and 0.02.
		TrailRendererObj.GetComponent<TrailRenderer> ().startWidth = 0.075f;
		TrailRendererObj.GetComponent<TrailRenderer> ().endWidth = 0.015f;

		Debug.LogError("effectType_______:" + effectType);

		if (effectType == GameSoundManager.EM_FightEff.fire) 
		{
			TrailRendererObj.GetComponent<TrailRenderer> ().materials [0].mainTexture = fireEffect_Texture2D;
		}
		
		else if (effectType == GameSoundManager.EM_FightEff.ice) 
		{
			TrailRendererObj.GetComponent<TrailRenderer> ().materials [0].mainTexture = iceEffect_Texture2D;
		}

		else if(effectType == GameSoundManager.EM_FightEff.mine)
		{
			TrailRendererObj.GetComponent<TrailRenderer> ().materials [0].mainTexture = mineEffect_Texture2D;
			Lei_Render_adder.SetActiveRecursively(true);
		}

		else if(effectType == GameSoundManager.EM_FightEff.knife)
		{
			TrailRendererObj.GetComponent<TrailRenderer> ().materials [0].mainTexture = knifeEffect_Texture2D;

			TrailRendererObj.GetComponent<TrailRenderer> ().startWidth = 0.04f;
			TrailRendererObj.GetComponent<TrailRenderer> ().endWidth = 0.02f;

		}
		else{
			Debug.LogError("0");
		}
	}




	private void FindDB()
	{

		if (script_DBManager == null) 
		{
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
	}


	// 设置道具 特效
	public void F_SetOtherEffect(GameSoundManager.EM_FightEff nType = GameSoundManager.EM_FightEff.mine)
	{
		FindDB();
		effectType = nType;
		// The type is saved to the player DB first, so later finger events read the new value.
		script_DBManager.m_PlayerDB.F_setEffectType(nType);
		script_DBManager.m_DaoGuanXT_DB.GetMsgFormServer_DaoGuan_Use(DaoGuanXT_DB.EM_UseDaoGuan.DaoGuang, null);
		


		Lei_GuanQiuObj.SetActiveRecursively (false);
		Lei_Render_adder.SetActiveRecursively(false);

		// Same styling as F_initTapGameObjectTexture2D, except that mine here also narrows the
		// trail to 0.04 and 0.01.
		TrailRendererObj.GetComponent<TrailRenderer> ().startWidth = 0.075f;
		TrailRendererObj.GetComponent<TrailRenderer> ().endWidth = 0.015f;
		if (effectType == GameSoundManager.EM_FightEff.fire) 
		{
			TrailRendererObj.GetComponent<TrailRenderer> ().materials [0].mainTexture = fireEffect_Texture2D;
		}
		
		else if (effectType == GameSoundManager.EM_FightEff.ice) 
		{
			TrailRendererObj.GetComponent<TrailRenderer> ().materials [0].mainTexture = iceEffect_Texture2D;
		}
		
		else if(effectType == GameSoundManager.EM_FightEff.mine)
		{
			TrailRendererObj.GetComponent<TrailRenderer> ().materials [0].mainTexture = mineEffect_Texture2D;
			TrailRendererObj.GetComponent<TrailRenderer> ().startWidth = 0.04f;
			TrailRendererObj.GetComponent<TrailRenderer> ().endWidth = 0.01f;
			Lei_Render_adder.SetActiveRecursively(true);
		}
		
		else if(effectType == GameSoundManager.EM_FightEff.knife)
		{
			TrailRendererObj.GetComponent<TrailRenderer> ().materials [0].mainTexture = knifeEffect_Texture2D;
			
			TrailRendererObj.GetComponent<TrailRenderer> ().startWidth = 0.04f;
			TrailRendererObj.GetComponent<TrailRenderer> ().endWidth = 0.02f;
			
		}
		else{
			Debug.LogError("0");
		}

	}

}
