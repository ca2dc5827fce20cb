/*
 * Shows or hides the ready animations of the rage and blade bars: on enables the child sprite and
 * starts its loop, off hides the sprite and stops the loop.
 */
using UnityEngine;

public class DaoGuan_TX_AnimMgr : MonoBehaviour {

	public GameObject NuAnim;
	public GameObject LeiAnim;
	DBManager script_DBManager;
	
	void Start () {
		
	}

	public void F_PlayNuAnim(bool IsSwitch){
		NuAnim.GetComponentInChildren<UISprite>().enabled = IsSwitch;
		if(IsSwitch){
			NuAnim.GetComponent<GuqnQia_AnimMgr>().F_Play_LoopTrue();
		}else{
			NuAnim.GetComponent<GuqnQia_AnimMgr>().F_Stop_LoopTrue();
		}
	}
	
	public void F_PlayLeiAnim(bool IsSwitch){
		LeiAnim.GetComponentInChildren<UISprite>().enabled = IsSwitch;
		if(IsSwitch){
			LeiAnim.GetComponent<GuqnQia_AnimMgr>().F_Play_LoopTrue();
		}else{
			LeiAnim.GetComponent<GuqnQia_AnimMgr>().F_Stop_LoopTrue();
		}
	}
}
