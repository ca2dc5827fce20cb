/*
 * Destroys its own GameObject whenever this component is disabled, so deactivation is permanent.
 */
using UnityEngine;

public class BeginnerGuideClickManager : MonoBehaviour
{
	void OnDisable ()
    {
        Destroy(gameObject);
	}
}
