/*
 * Every frame, swings a value back and forth between about 0 and 1; the third object's sprite
 * takes it as alpha while the second and fourth take its complement, so they cross-fade.
 */
using UnityEngine;

public class StartGambleAmin : MonoBehaviour {

    public GameObject n_AnimObj01;
    public GameObject n_AnimObj02;
    public GameObject n_AnimObj03;
    public GameObject n_AnimObj04;

    /// <summary>
    /// Starting at 1 makes the first Update reverse direction at once, so the 0.02 step is never
    /// used.
    /// </summary>
    private float n_alphaValue = 1;
    private float n_changeValue = 0.02f;

    void Update()
    {
        // The step is frame time, so each fade lasts about one second; overshoot past a bound is
        // corrected next frame.
        if (n_alphaValue <= 0)
        {
            n_changeValue = Time.deltaTime;
        }

        if (n_alphaValue >= 1)
        {
            n_changeValue = -Time.deltaTime;
        }

        n_alphaValue += n_changeValue;

        // For example, 0.25 gives 0.75.
        float tempValue = 1 - n_alphaValue;
        n_AnimObj02.GetComponent<UISlicedSprite>().alpha = tempValue;
        n_AnimObj03.GetComponent<UISlicedSprite>().alpha = n_alphaValue;
        n_AnimObj04.GetComponent<UISlicedSprite>().alpha = tempValue;
    }
}
