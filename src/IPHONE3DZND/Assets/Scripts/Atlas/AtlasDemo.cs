/*
 * On start, finds the object tagged DBManager and has its AtlasManager load three image paths into
 * the three assigned GameObjects, as an icon, a background and a monster image, each as a filled
 * sprite with both trailing flags false.
 */
using UnityEngine;

public class AtlasDemo
 : MonoBehaviour {

    public GameObject ImageIcon;
    public GameObject ImageMonster;
    public GameObject ImageMonsterSmall;


	// Use this for initialization
	void Start () {
        // Requires an active object tagged DBManager that carries an AtlasManager component.
        GameObject m_DBManager = GameObject.FindGameObjectWithTag("DBManager");

        m_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(ImageIcon, "Resources/Pic/OriginalPainting/JS_0003.png",AtlasManager.ImageType.Icon,AtlasManager.SpriteType.FilledSprite,false,false);
        m_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(ImageMonster, "Resources/Pic/OriginalPainting/JS_0004.png",AtlasManager.ImageType.Background,AtlasManager.SpriteType.FilledSprite,false,false);

        m_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(ImageMonsterSmall, "Resources/Pic/OriginalPainting/JS_0018.png",AtlasManager.ImageType.Monster,AtlasManager.SpriteType.FilledSprite,false,false);
    }
	
}
