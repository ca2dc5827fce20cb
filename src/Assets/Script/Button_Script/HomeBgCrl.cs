/*
 * Loads a background image from disk and sets it as the main texture of this object's
 * UIFilledSprite atlas material.
 */
using UnityEngine;

public class HomeBgCrl : MonoBehaviour 
{
    private enum EM_Camp
    {
        Camp_Human,
        Camp_God,
        Camp_Buddha,
        Camp_Monster,
    }
	// Use this for initialization
	void Start () 
    {
	
	}
    private void changeBgImgByCamp(EM_Camp nCamp)
    {
        string strPicPath = string.Empty;

        // The same file is loaded for every camp value.
        strPicPath = "/Resources/Pic/UI/XianFu_XT/XianFu_bg_1.png";

        strPicPath = Application.dataPath + strPicPath;
        byte[] tmptem = System.IO.File.ReadAllBytes(strPicPath);
        Texture2D tmpimg = new Texture2D(1024, 1024);
        // LoadImage resizes the 1024 by 1024 texture to the decoded image's own size.
        tmpimg.LoadImage(tmptem);

        gameObject.GetComponent<UIFilledSprite>().atlas.spriteMaterial.mainTexture = tmpimg; 
    }
    private Texture2D getBgTexture2D(EM_Camp nCamp)
    {
        return null;
    }
}
