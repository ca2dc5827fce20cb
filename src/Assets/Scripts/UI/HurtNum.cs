/*
 * Shows a damage number in a label for a few frames and then hides it. When a value times out, or
 * when a new one replaces a value still on screen, the old value is passed on to the chained
 * mHurtNum.
 */
using UnityEngine;

public class HurtNum : MonoBehaviour {
	public UILabel mHurtNumLabel;
	private Transform nMyTransform;
	
	public HurtNum mHurtNum;
	
	private int nOutTime = 0;
	
	private string nValue = string.Empty;
	
	// Use this for initialization
	void Start () {
		nMyTransform = transform;
		if( nValue.Length == 0 )
		{
			gameObject.SetActive( false );
		}
	}
	
	// Update is called once per frame
	void Update () {
		if( nValue.Length == 0 )
		{
			gameObject.SetActive( false );
		}
		
		if( nOutTime > 5 )
		{			
			if( mHurtNum )
			{
				mHurtNum.SetHurtValue( nValue );
			}
			gameObject.SetActive( false );
		}
		else
		{
			// Advances by the integer part of Time.timeScale each frame, so a timeScale below 1
			// casts to 0 and stops the countdown.
			nOutTime += ( int )Time.timeScale;
		}
	}
	
	void OnDisable()
	{
		nOutTime = -1;
		nValue = string.Empty;
	}
	
	public void SetHurtValue(string _str = "")
	{
		mHurtNumLabel.text = _str;
		
		if( mHurtNum )
		{
			// The old value moves on only if the next label is idle. Otherwise it is dropped.
			if( nValue.Length > 0 && !mHurtNum.gameObject.activeSelf )
			{
				mHurtNum.SetHurtValue( nValue );
			}
		}
		
		nValue = _str;
		
		nOutTime = 0;
		
		gameObject.SetActive( true );
	}
}
