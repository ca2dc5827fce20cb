/*
 * Each frame, moves the x of the attached filled sprite's outer rectangle forward by BGTurnSpeed
 * and sets it back to zero once it reaches 1024.
 */
using UnityEngine;

public class BGTurnManager : MonoBehaviour {

    private float BGTurnSpeed = 0.5f;

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        GetComponent<UIFilledSprite>().sprite.outer.Set(GetComponent<UIFilledSprite>().sprite.outer.x + BGTurnSpeed, 2, 358 , 536);
        // Starting from an x of 0 at 0.5 per frame, this reset happens after 2048 frames.
        if (GetComponent<UIFilledSprite>().sprite.outer.x >= 1024)
        {
            GetComponent<UIFilledSprite>().sprite.outer.Set(0, 2, 358, 536);
            Debug.Log("UIFilledSprite_________________________::::::");
        }
        

	}
}
