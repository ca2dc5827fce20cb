/*
 * Moves this object vertically, keeping its z, from an integer offset.
 */
using UnityEngine;

public class BeginnerGuide_FormationTipsManager : MonoBehaviour
{
	public void F_SetPosition(int nPositionY)
	{
		// With x forced to 0, an input of 237 gives y = 237/474 = 0.5.
		GetComponent<Transform>().position = new Vector3(0,nPositionY/474f,GetComponent<Transform>().position.z);
	}
}
