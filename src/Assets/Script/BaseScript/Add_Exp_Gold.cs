/*
 * Shows "+ N" on the attached UILabel once setText gives a nonzero value, drifting it upward and
 * then hiding it.
 */
using UnityEngine;

public class Add_Exp_Gold : MonoBehaviour {

	int n_text;
	int n_TimeCtl;
	GameObject m_SaveDataManager;
	
	void Start () {
	
	}
	
	void Update () {
		if(n_text != 0){
			GetComponent<UILabel>().text = "+ " + n_text;
			this.gameObject.transform.Translate(Vector3.up * Time.deltaTime * 0.05f);
			
			n_TimeCtl ++;
			
			// The timeout counts frames, not seconds.
			if(n_TimeCtl >= 40){
				n_TimeCtl = 0;
				this.gameObject.SetActiveRecursively(false);
			}
		}
	}
	public void setText(int nNum){
		n_text = nNum;
	}
}
