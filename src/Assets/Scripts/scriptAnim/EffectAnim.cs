/*
 * Plays a one-shot sprite effect: once the animation shows the atlas's last sprite, it removes the
 * animation, resets to the first sprite and deactivates the object and its children.
 */
using UnityEngine;

public class EffectAnim : MonoBehaviour {
    UISprite UISpr_Object;

	string str_Name=string.Empty;
    // Use this for initialization
    void Start()
    {
        UISpr_Object = gameObject.GetComponent<UISprite>();
		str_Name=UISpr_Object.atlas.spriteList[UISpr_Object.atlas.spriteList.Count-1].name;
    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<UISprite>().spriteName == str_Name)
        {
            Destroy(GetComponent<UISpriteAnimation>());

            GetComponent<UISprite>().spriteName = UISpr_Object.atlas.spriteList[0].name;
            gameObject.SetActiveRecursively(false);
        }

    }
}
