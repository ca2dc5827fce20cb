/*
 * Steps through a scripted dialogue in which wordIDs and speakerID are parallel arrays read at the
 * same index. OnEnable shows entry 0, and each ClickNext advances by one entry. Text comes from
 * DBManager, with a fallback message naming the ID when the lookup returns empty. After the last
 * entry it activates nextPanel, hides itself and runs the one-shot finish callback.
 */
using UnityEngine;

/// <summary>
/// Beginner guide talk.
/// 
/// The performance process of the guidance dialogue box.
/// 
/// </summary>
public class BeginnerGuideTalk : MonoBehaviour {

	public UILabel content;
	public UILabel theName;

	public UISprite npc;
	public UISprite player;

	/// <summary>
	/// Needs at least one entry, and speakerID needs at least as many entries.
	/// </summary>
	public int[] wordIDs;

	/// <summary>
	/// id for speaker or not  npc=0;
	/// </summary>
	public int[] speakerID;

	private int index = 0;

	public string npcName;
	public string playerName;

	public GameObject nextPanel;
	DBManager n_DBManager;
	// Use this for initialization
	void OnEnable () {

		if(n_DBManager == null)
		{
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		content.text = n_DBManager.F_GetStrById(wordIDs[0]);

		if(string.IsNullOrEmpty(content.text))
		{
			content.text = "can not get text:"+wordIDs[0];
		}

		//判断是谁的话
		if(speakerID[0] == 0)  //npc
		{
			npc.enabled = true;
			player.enabled = false;
			theName.text = npcName;
		}else 				//player
		{
			npc.enabled = false;
			player.enabled = true;
			theName.text = playerName;
		}
	}

	public void ClickNext()
	{
		// With three IDs, the first two clicks show entries 1 and 2, and the third click finishes.
		index ++;
		if(index < wordIDs.Length)
		{
			content.text = n_DBManager.F_GetStrById(wordIDs[index]);

			if(string.IsNullOrEmpty(content.text))
			{
				content.text = "can not get text:"+wordIDs[index];
			}
			if(speakerID[index] == 0)  //npc
			{
				npc.enabled = true;
				player.enabled = false;
				theName.text = npcName;
			}else 				//player
			{
				npc.enabled = false;
				player.enabled = true;
				theName.text = playerName;
			}
		}else{
			if(nextPanel)
				nextPanel.SetActive(true);
			gameObject.SetActive(false);
			doFinished();
		}
	}

	public delegate void OnFinishedDo();
	private OnFinishedDo finishedDo;
	/// <summary>
	/// A null argument keeps any previously set callback.
	/// </summary>
	public void SetFinishedDo( OnFinishedDo func ){
		if(func!=null)
			finishedDo = func;
	}

	public void doFinished(){
		if(finishedDo!=null){
			finishedDo();
			// Cleared after running, so each SetFinishedDo fires at most once.
			finishedDo = null;
		}
	}
}
