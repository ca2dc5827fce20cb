/*
 * Plays a staged intro by walking n_Step through even values, which start an effect, and odd
 * values, which wait. Each child animation that is started calls F_NextStep at its hand-off point,
 * moving the counter to the next even value. The order is: TaoFa shrinks, then DuoBao shrinks,
 * then the cloud grows in Y, the ink grows in X, and finally SprHui fades. OnEnable resets the
 * visuals and restarts at step 0 each time the object is shown.
 */
using UnityEngine;

public class CrusadeAnimManager : MonoBehaviour {

	public GameObject BtnTaoFa;
	public GameObject BtnDuoBao;
	public GameObject SprHui;
	public GameObject SprBgCloud;
	public GameObject SprBgInk;
	private ChangeSize_cAnim m_ChangeSize_cAnim;
	private int n_Step = 0;
	private bool b_IsCompleteAnim = false;

	// Use this for initialization
	void Start () {
		// Start and OnEnable both reset, so the scene is in its starting state whichever of them
		// runs first.
		ResetAnim();
		m_ChangeSize_cAnim = BtnDuoBao.GetComponent< ChangeSize_cAnim >();

	}
	
	// Update is called once per frame
	void Update () {
		if( n_Step == 0)
		{
			GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>().F_PlayAnimEff(music_AnimSound.expedition);
			
			
			BtnTaoFa.GetComponent< ChangeSize_cAnim >().F_StarAnim();
			n_Step++;
		}
		else if( n_Step == 2)
		{
			GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>().F_PlayAnimEff(music_AnimSound.expedition);
			BtnDuoBao.GetComponentInChildren< UISlicedSprite >().enabled = true;
			BtnDuoBao.GetComponent< ChangeSize_cAnim >().F_StarAnim();
			n_Step++;
		}
		else if( n_Step == 4)
		{
			SprBgCloud.GetComponent< ChangeSclXorY_cAnim >().F_StarAnim();
			n_Step++;
			// The colliders exist only after both buttons have finished shrinking, and OnDisable
			// destroys them again, so every showing adds them afresh.
			if( BtnTaoFa.GetComponent< BoxCollider >() == null )
			{
				BtnTaoFa.AddComponent("BoxCollider");
				BtnTaoFa.GetComponent< BoxCollider >().size = new Vector3( 256, 256, 0 );
			}
			if( BtnDuoBao.GetComponent< BoxCollider >() == null )
			{
				BtnDuoBao.AddComponent("BoxCollider");
				BtnDuoBao.GetComponent< BoxCollider >().size = new Vector3( 256, 256, 0 );
			}
		}
		else if( n_Step == 6)
		{
			SprBgInk.GetComponent< ChangeSclXorY_cAnim >().F_StarAnim();
			n_Step++;
		}
		else if( n_Step == 8)
		{
			SprHui.GetComponent< ChangeTransparent_cAnim >().F_StarAnim();
			n_Step++;
		}

		// Completion follows only DuoBao's shrink, which finishes when step 4 is reached, before
		// the background stages have run.
		if( m_ChangeSize_cAnim.F_AnimComplete() == true )
		{
			b_IsCompleteAnim = true;
		}
	}
	private void ResetAnim()
	{
		BtnTaoFa.transform.localScale = new Vector3( 5, 5, BtnTaoFa.transform.localScale.z);
		BtnDuoBao.transform.localScale = new Vector3( 5, 5, BtnDuoBao.transform.localScale.z);
		BtnDuoBao.GetComponentInChildren< UISlicedSprite >().enabled = false;
		SprHui.GetComponent< ChangeTransparent_cAnim >().F_ReSetInfo();
		SprBgCloud.GetComponent< ChangeSclXorY_cAnim >().F_StopAnim();
		SprBgInk.GetComponent< ChangeSclXorY_cAnim >().F_StopAnim();
		// The cloud starts at Y 0 and the ink at X 0, matching the axis each ChangeSclXorY_cAnim
		// grows.
		SprBgCloud.transform.localScale = new Vector3( SprBgCloud.transform.localScale.x, 0, SprBgCloud.transform.localScale. z);
		SprBgInk.transform.localScale = new Vector3( 0, SprBgInk.transform.localScale.y, SprBgInk.transform.localScale. z);
	}
	void OnEnable()
	{
		ResetAnim();
		m_ChangeSize_cAnim = BtnDuoBao.GetComponent< ChangeSize_cAnim >();
		b_IsCompleteAnim = false;
		n_Step = 0;
	}
	void OnDisable()
	{
		Destroy(BtnTaoFa.GetComponent< BoxCollider >());
		Destroy(BtnDuoBao.GetComponent< BoxCollider >());
	}
	public void F_NextStep()
	{
		n_Step++;
	}
	public bool F_AnimComplete()
	{
		return b_IsCompleteAnim;
	}
}
