/*
 * Drives one chapter button in the top list. F_Init sets its label and its selected or unselected
 * background, and SetBIgID stores the chapter id. A click forwards that id to GuanQiaCEOMgr so it
 * refreshes the choice view. Both managers are found by scene tag.
 */
using UnityEngine;

public class GuanQiaTopListBtnMgr : MonoBehaviour
{
    public UISprite BackgroundPic;
    public UILabel FontGuanQia;
    public UISprite Sprite_WangCheng;
    public UISprite Sprite_New;
    GuanQiaCEOMgr GuanQiaCEO;
    DBManager script_DBManager;
    int m_bigID;
    CustomDelegate.AppDelegate n_GetStoryObstaclePssForServerFinishDelegate;
    void Start()
    {
        // FindGameObjectWithTag returns null when no object has the tag, so both tagged objects
        // must exist when Start runs.
        GuanQiaCEO = GameObject.FindGameObjectWithTag("GuanQiaCEO").GetComponent<GuanQiaCEOMgr>();
        script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
    }

    public void F_Init(string str, bool bChoice = false)
    {
        Debug.Log("XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX");
        Debug.Log("tile-----------:" + str);

        FontGuanQia.text = str;
        F_setBackgroundPic(bChoice);
    }

	public void F_setBackgroundPic(bool bChoice)
	{
		if(bChoice)
		{
			BackgroundPic.spriteName = "ChoiceBtn";
		}
		else
		{
			BackgroundPic.spriteName = "NotChoiceBtn";
		}
	}

    public void SetBIgID(int _bigID)
    {
        m_bigID = _bigID;
        // Repeats the lookup so a call made before Start has run still has a DBManager.
        if (script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
    }
    public int F_GetBid()
    {
        return m_bigID;
    }

    
    /// <summary>
    /// NGUI sends OnClick to this object when its collider is clicked. GuanQiaCEO is set only in
    /// Start.
    /// </summary>
    void OnClick()
    {
        Debug.Log("m_bigID--------------------" + m_bigID);
        GuanQiaCEO.F_RefreshUI_GuanQiaChoiceMgr(m_bigID);
    }
    /// <summary>
    /// Sets the sprite_ wang cheng.
    /// </summary>
    /// <param name="IsSwitch">If set to <c>true</c> is switch.</param>
    public void F_SetSprite_WangCheng(bool IsSwitch)
    {
        Sprite_WangCheng.enabled = IsSwitch;
    }

    public void F_SetSprite_New(bool isSwitch)
    {
        // Sprite_New may be left unassigned in the inspector, in which case the call only logs.
        if (Sprite_New != null)
        {
            Sprite_New.enabled = isSwitch;
        }
        else {
            print("GuanQiaTopListBtnMgr : UIWidget named by 'Sprite_New' is null");
        }
    }
}
