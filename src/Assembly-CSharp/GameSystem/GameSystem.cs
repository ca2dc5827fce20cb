/*
 * Loads the login scene at start, except on iPhone, where audio stays paused until
 * OnApplicationStart is called.
 */
using UnityEngine;

public class GameSystem : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
        AudioListener.pause = true;

        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            AudioListener.pause = false;
            Application.LoadLevel("login");

        }
	}
    void OnApplicationStart()
    {
        AudioListener.pause = false;
        Application.LoadLevel("login");
    }
}
