/*
 * Fades in a box background and title. Start sets both UIFilledSprite alphas to 0 while keeping
 * their RGB colors, and Update then adds AlphaSpeed to each alpha on every frame. At 0.01 per
 * frame, alpha goes from 0 to 1 in 100 frames, so the fade's duration depends on the frame rate
 * rather than elapsed seconds.
 */
using UnityEngine;

public class ShowBoxAnimationManager : MonoBehaviour 
{

	
    public GameObject n_BoxBackground;
    public GameObject n_BoxTitle;
    /// <summary>
    /// Alpha is added per frame, not per second; doubling it halves the number of frames the fade
    /// takes.
    /// </summary>
    private float AlphaSpeed = 0.01f;
	// Use this for initialization
	void Start () 
    {
        n_BoxBackground.GetComponent<UIFilledSprite>().color = new Color(n_BoxBackground.GetComponent<UIFilledSprite>().color.r,
                                                                            n_BoxBackground.GetComponent<UIFilledSprite>().color.g,
                                                                            n_BoxBackground.GetComponent<UIFilledSprite>().color.b, 0);
        n_BoxTitle.GetComponent<UIFilledSprite>().color = new Color(n_BoxTitle.GetComponent<UIFilledSprite>().color.r,
                                                                            n_BoxTitle.GetComponent<UIFilledSprite>().color.g,
                                                                            n_BoxTitle.GetComponent<UIFilledSprite>().color.b, 0);
	}
	
	// Update is called once per frame
	void Update () 
    {
        // A new Color is built from the current RGB and the raised alpha because the color is
        // assigned as a whole value.
        n_BoxBackground.GetComponent<UIFilledSprite>().color = new Color(n_BoxBackground.GetComponent<UIFilledSprite>().color.r,
                                                       n_BoxBackground.GetComponent<UIFilledSprite>().color.g,
                                                       n_BoxBackground.GetComponent<UIFilledSprite>().color.b, n_BoxBackground.GetComponent<UIFilledSprite>().color.a + AlphaSpeed);
        n_BoxTitle.GetComponent<UIFilledSprite>().color = new Color(n_BoxTitle.GetComponent<UIFilledSprite>().color.r,
                                                     n_BoxTitle.GetComponent<UIFilledSprite>().color.g,
                                                     n_BoxTitle.GetComponent<UIFilledSprite>().color.b, n_BoxTitle.GetComponent<UIFilledSprite>().color.a + AlphaSpeed);
	}
}
