/*
 * Stores an ID, an index and a click callback for a banner button. OnClick invokes the callback
 * only when one has been set, so a button without a callback does nothing.
 */
using UnityEngine;

public class LoginADBannerUI_ADButtonManager : MonoBehaviour
{
	private int n_ButtonID;
	private int n_ButtonIndex;
	private CustomDelegate.AppDelegate n_ButtonDelegate;
	
	public void F_SetButtonID (int nButtonID = 0)
	{
		n_ButtonID = nButtonID;
	}

	public int F_GetButtonID ()
	{
		return n_ButtonID;
	}
	
	public void F_SetButtonIndex (int nIndex = 0)
	{
		n_ButtonIndex = nIndex;
	}
	
	public int F_GetButtonIndex ()
	{
		return n_ButtonIndex;
	}
	
	void OnClick ()
	{
		if (n_ButtonDelegate != null) {
			n_ButtonDelegate ();
		}
	}
	
	public void F_SetButtonDelegate (CustomDelegate.AppDelegate nAppDelegate = null)
	{
		n_ButtonDelegate = nAppDelegate;
	}
}
