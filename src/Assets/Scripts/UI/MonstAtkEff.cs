/*
 * Holds the attack sprite for eleven frames, then lowers its alpha by 0.1 each frame while copying
 * its color to the mask sprite. The object is destroyed once alpha drops below 0.1.
 */
using UnityEngine;

public class MonstAtkEff : MonoBehaviour {
	public UISprite m_MonstAtkMask_UISprite;
	
	private UISprite nUISprite;
	private int nOutTime ;
	
	void Start () {
		nOutTime = 0;
		nUISprite = GetComponent<UISprite>();
		if( m_MonstAtkMask_UISprite )
		{
			m_MonstAtkMask_UISprite.color = nUISprite.color;
		}
	}
	
	void Update () {
		if( nOutTime > 10 )
		{
			// Each step resets the color to white and keeps only the reduced alpha. Starting from
			// 1, this takes about ten frames.
			nUISprite.color = new Color( 1f, 1f, 1f, nUISprite.color.a-0.1f );
			m_MonstAtkMask_UISprite.color = nUISprite.color;
			m_MonstAtkMask_UISprite.gameObject.SetActive( true );
			if( nUISprite.color.a < 0.1f ){
				m_MonstAtkMask_UISprite.gameObject.SetActive( false );
				nOutTime = 0;
				Destroy( gameObject );
			}
		}else{
			nOutTime ++;
		}
	}
}
