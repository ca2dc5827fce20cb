/*
 * Logs a fixed message to the console whenever the object is clicked.
 */
using UnityEngine;

public class TestScript : MonoBehaviour {

	private void OnClick()
	{
		Debug.Log("QQQ");
	}
}
