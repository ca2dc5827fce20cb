using UnityEngine;

public class LightBoxEffectUpDown : MonoBehaviour
{
	private int nTimerNum = 0;
	private int nChangeValue = 1;
	private Transform nMyTransform;
	public int nMaxValue = 0;
	// Use this for initialization
	void Start () {
		nMyTransform = this.transform;
	}
	
	// Update is called once per frame
	void Update (){
		if(nTimerNum>nMaxValue){
			nChangeValue *= -1;
			nTimerNum = 0;
		}
		nMyTransform.localPosition += new Vector3(0, nChangeValue, 0);
		nTimerNum ++;
	}
}
