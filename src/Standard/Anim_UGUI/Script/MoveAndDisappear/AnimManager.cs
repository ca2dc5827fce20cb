/*
 * Runs a three-stage animation sequence. Start sets n_step to 1, and on each odd step Update
 * starts one object's PlayAnim once and moves to the next even step. The sequence then waits on
 * each even step until setMamagerNextStep is called again.
 */
using UnityEngine;

public class AnimManager : MonoBehaviour {
	public GameObject anim_ObAppera;
	public GameObject anim_ObHit01;
	public GameObject anim_ObHit02;
	private int n_step;
	// Use this for initialization
	void Start () {
		setMamagerNextStep();
	}
	
	// Update is called once per frame
	void Update () {
		if(n_step == 1)
		{
			anim_ObAppera.GetComponent<PlayAnim>().playAnim();
			n_step++;
		}
		else if(n_step == 3)
		{
			// Each hit object has its fill sprite enabled just before its frame animation starts.
			anim_ObHit01.GetComponent<UIFilledSprite>().enabled = true;
			anim_ObHit01.GetComponent<PlayAnim>().playAnim();
			n_step++;
		}
		else if(n_step == 5)
		{
			anim_ObHit02.GetComponent<UIFilledSprite>().enabled = true;
			anim_ObHit02.GetComponent<PlayAnim>().playAnim();
			n_step++;
		}
	}
	public void setMamagerNextStep()
	{
		n_step++;
	}
}
