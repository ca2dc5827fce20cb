/*
 * Shows a one-time boss warning on chapter 1, stage 5. Unless "bossalert" is saved, OnEnable waits
 * 10 seconds and then reads the chapter and stage from RefreshEnemy_ByGuanQia. On that stage it
 * polls each second for boss time, fades the tip in, and then polls each half second until boss
 * time ends.
 */
using UnityEngine;
using System.Collections;

public class GuideBossSkillWarn : MonoBehaviour {
	
	public string content;
	public UILabel tip;

	void OnEnable(){
		OnHideTip();

		if(!PlayerPrefs.HasKey("bossalert")){
			StartCoroutine("CheckCurrentLev",10f);
		}

	}
	
	private int cruChapter = 0;
	private int cruObstacle = 0;
	
	IEnumerator CheckCurrentLev( float wait ){

		yield return new WaitForSeconds(wait);
	
		cruChapter = RefreshEnemy_ByGuanQia.getInstance().GetCurrentChapter();
		cruObstacle = RefreshEnemy_ByGuanQia.getInstance().GetCurrentStory();
		if(cruObstacle == 5 && cruChapter == 1){
			Debug.LogWarning("序章第五关");
			StartCoroutine("CheckBossSkillWarn",1f);
		}else{
			Debug.LogWarning(cruChapter+"章第"+cruObstacle+"关");
		}

		// Chapter 1 objects survive on other stages, so a later enable checks again.
		if(cruChapter>1)
			Destroy(this.gameObject);
		
		
	}
	


	//boss出现时进行提示
	IEnumerator CheckBossSkillWarn( float wait ){
		while(true){
			yield return new WaitForSeconds(wait);
			if(RefreshEnemy_ByGuanQia.getInstance()!=null){
				Debug.LogWarning("显示提示="+RefreshEnemy_ByGuanQia.getInstance().GetBossTime());
				if(RefreshEnemy_ByGuanQia.getInstance().GetBossTime())
				{
					ShowTip(content);
					
					// Saving the key makes later OnEnable calls skip the check entirely.
					if(PlayerPrefs.HasKey("newer") && !PlayerPrefs.HasKey("bossalert"))
					{
						PlayerPrefs.SetInt("bossalert",1);
						ServerNewerStatusHandle.getInstance().F_SendRequestForNewerStorage(5);
					}
					
					StartCoroutine("CheckBossDead",0.5f);
					// This polling loop ends here, and CheckBossDead takes over.
					StopCoroutine("CheckBossSkillWarn");
				}else{
					OnHideTip();
				}
			}
		}
	}
	
	
	
	private void ShowTip( string text ){
		Debug.LogWarning("显示提示OK");
		tip.text = text;

		// Enables every widget under the tip's parent, including the label, and fades each from
		// alpha 0 to 1 over one second.
		UIWidget[] uiSets = tip.transform.parent.GetComponentsInChildren<UIWidget>();
		for ( int i = 0; i < uiSets.Length; i++ ) {
			
			uiSets[i].enabled = true;
			TweenAlpha ta = TweenAlpha.Begin(uiSets[i].gameObject,1f,1f);
			ta.from = 0f;
			ta.method = UITweener.Method.EaseIn;
		}

	}
	
	IEnumerator CheckBossDead( float wait ){
		while(true){
			yield return new WaitForSeconds(wait);
			if(!RefreshEnemy_ByGuanQia.getInstance().GetBossTime()){
				OnHideTip();
				// Also stops this coroutine itself, which ends the loop.
				StopAllCoroutines();
			}
		}
	}
	
	void OnHideTip(){
		UIWidget[] uiSets = tip.transform.parent.GetComponentsInChildren<UIWidget>();
		for ( int i = 0; i < uiSets.Length; i++ ) {
			
			uiSets[i].enabled = false;
		}
	}
	
	void OnDisable(){
		StopAllCoroutines();
	}

}
