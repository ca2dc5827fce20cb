/*
 * Waits for a sprite animation to reach the atlas's last sprite, then stops it on a fixed sprite
 * and, if the count label reads zero, shows the grey box in place of the normal one.
 */
using UnityEngine;

public class BoxAnim : MonoBehaviour
{
    UISprite UISpr_Object;
    public GameObject obj_Box;
    public GameObject obj_HuiBox;
    public GameObject obj_LblBg;
    public GameObject obj_Lbl;

	string str_Name=string.Empty;
    // Use this for initialization
    void Start()
    {
        UISpr_Object = gameObject.GetComponent<UISprite>();
		// The last sprite in the atlas list is taken as the frame that ends the animation.
		str_Name=UISpr_Object.atlas.spriteList[UISpr_Object.atlas.spriteList.Count-1].name;
    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<UISprite>().spriteName == str_Name)
        {
            Destroy(GetComponent<UISpriteAnimation>());
            GetComponent<UISprite>().spriteName = "xianfu_fx_bao3xiang1_1";
            GetComponent<BoxAnim>().enabled = false;
            // int.Parse throws if the label text is not a whole number.
            if (int.Parse(obj_Lbl.GetComponent<UILabel>().text) == 0)
            {
                obj_Lbl.GetComponent<UILabel>().enabled = false;
                obj_HuiBox.SetActiveRecursively(true);
                obj_LblBg.SetActiveRecursively(false);
                obj_Box.SetActiveRecursively(false);
            }
        }
    }
}
