/*
 * Blinks the sprite by stepping its alpha 0.1 per frame, reversing direction when it goes above 1
 * or below 0; SetType(1) switches to the big sprite at native size.
 */
using UnityEngine;

public class unlockEf_small : MonoBehaviour {
    UISprite n_UISprite;
    float nAlphaValue=-0.1f;

	void Start () 
    {
        n_UISprite = GetComponent<UISprite>();
	}

    void Update()
    {
        n_UISprite.alpha += nAlphaValue;
        if (n_UISprite.alpha > 1)
        {
            nAlphaValue = -0.1f;
        }
        else if (n_UISprite.alpha < 0)
        {
            nAlphaValue = 0.1f;
        }
    }

    public void SetType(int _type)
    {
        if (_type == 1)
        {
            GetComponent<UISprite>().spriteName = "unlockEf_big";
            GetComponent<UISprite>().MakePixelPerfect();
        }
    }
}
