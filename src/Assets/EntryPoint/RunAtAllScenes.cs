/*
 * Keeps its GameObject alive across scene loads, also running in edit mode.
 */
using UnityEngine;






[ExecuteInEditMode]

[AddComponentMenu("LORMEREX/UIBase/Sustain Running")]



public class RunAtAllScenes : MonoBehaviour {



	// Use this for initialization

	void Start () {

		DontDestroyOnLoad(this.gameObject);

	}



}
