/*
 * Pulses the sprite's alpha on a 30-update cycle while keeping its starting RGB.
 */
using UnityEngine;

public class LeiBall_Effect : MonoBehaviour
{
    int colorStep;
	Color m_Color;

	// Use this for initialization
	void Start () 
	{
		m_Color = gameObject.GetComponent<UISprite>().color;
	}

	// Update is called once per frame
	void Update()
	{
		colorStep++;
		// Counts 1 to 10 leave the color unchanged, 11 to 19 set alpha 0.8, 20 to 29 set 0.9, and
		// 30 sets 1 and restarts the count.
		if(colorStep>10 && colorStep<20)
		{
			gameObject.GetComponent<UISprite>().color = new Color(m_Color.r,m_Color.g,m_Color.b,0.8f);
		}
		else if(colorStep>=20 && colorStep<30)
		{
			gameObject.GetComponent<UISprite>().color = new Color(m_Color.r,m_Color.g,m_Color.b,0.9f);
		}
		else if(colorStep>=30)
		{
			gameObject.GetComponent<UISprite>().color = new Color(m_Color.r,m_Color.g,m_Color.b,1);
			colorStep = 0;
		}
	}
}
