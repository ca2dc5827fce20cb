using UnityEngine;

public class BossShadowEffect : MonoBehaviour {
    private UISprite nSprite;
	// Use this for initialization
	void Start () {
        nSprite = GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
        nSprite.color -= new Color(0, 0, 0, 0.1f);
        if (nSprite.color.a < 0)
        {
            DestroyImmediate(this.gameObject);
        }
	}
}
