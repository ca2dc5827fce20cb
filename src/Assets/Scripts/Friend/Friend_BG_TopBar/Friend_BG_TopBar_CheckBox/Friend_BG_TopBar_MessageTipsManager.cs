using UnityEngine;

/// <summary>
/// Keeps the message badge current. Update polls DelegateMgr every frame and writes any non-zero
/// count to the label. It hides the label and its background sprite whenever the label reads 0.
/// </summary>
public class Friend_BG_TopBar_MessageTipsManager : MonoBehaviour {

	public UILabel n_LableMessageTips;
	public GameObject BG;


    private DelegateMgr m_DelegateMgr;
	
	public void F_InitData(string nTipsCount){
        Debug.Log("Friends Count = " + nTipsCount);
		n_LableMessageTips.text=nTipsCount;
	}
	
	void Start(){
        if (m_DelegateMgr == null)
        {
            m_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
        }

    }
	
	void Update(){
		int n_tmp = m_DelegateMgr.F_Get_IsALL_MESSAGE_COUNT ();
		if(n_tmp != 0){
            Debug.Log("Friends Tmp Count = " + n_tmp);
			n_LableMessageTips.text = n_tmp.ToString();
		}
		
		// The label text must hold an integer, or int.Parse throws each frame. A zero from the
		// poll keeps the previous text, which may still show an older count.
		if(int.Parse(n_LableMessageTips.text) == 0){
			n_LableMessageTips.enabled = false;
			BG.GetComponent<UISprite>().enabled = false;
		}else{
			n_LableMessageTips.enabled = true;
			BG.GetComponent<UISprite>().enabled = true;
		}
		
	}
}
