/*
 * Controls one expandable message row in the friend message list. ClickBtn toggles the open state
 * and posts the message id to FriendDB. For a row with a reward it opens or closes the card board;
 * otherwise it marks the message read. It then starts a frame animation whose callback steps the
 * content by MovePosYByFrames and asks the list manager to shift the other rows. Closing a reward
 * row that was opened before sends a get-reward request. That request's callback sets a flag, and
 * the next Update handles it by locking and greying the button, fading the row out and refreshing
 * the message list one second later.
 */
using UnityEngine;

public class Friend_ListItem : MonoBehaviour
{
    public UIFilledSprite AnimStep;
    public UIAtlas AnimAtlas;

    public GameObject NeiRong;

    public UILabel btnLabel;

    public string[] words;//按钮上的文字信息，在editor里 赋值 ，0 收起时的文字 1 展开时的文字 2 领取完成后的文字 

    private AnimHandle m_playAnimHandle = new AnimHandle();

    private DBManager m_DBManager;

    private FriendDB m_FriendDB;

    private bool IsOpen = false;

    /// <summary>
    /// Local-space distance the content moves on each animation callback; SetUnitMove replaces it.
    /// </summary>
    public int MovePosYByFrames = 5;

    public int FramesByOneSecond = 30;

    /// <summary>
    /// The opening step stops once the content's y drops below this value.
    /// </summary>
    private int OpenHeight;//打开动画所要移动的目标值

    private bool hasReward = false;//是否有货币

    private Friend_MessageCreateListCellManager n_MessageCreateListCellManager;

    private int n_CellIndex;

    /// <summary>
    /// Set after the first click on a reward row and cleared in OnDisable, so the opening click
    /// never requests the reward.
    /// </summary>
    private bool allowRewards = false;//打开时允许领取货币

    /// <summary>
    /// Set by F_GetRewardFromServerFinished and consumed once in Update.
    /// </summary>
    private bool getRewardsDelegate		= false;

    private CustomDelegate.AppDelegate	n_AppDelegate = null;
    
    /// <summary>
    /// 是否有货币奖励
    /// </summary>
    public bool HasReward
    {
        get
        {
            return hasReward;
        }
        set
        {
            hasReward = value;
        }
    }
    

    // Use this for initialization
    void Start()
    {
        InitAnim();
        // The row's list manager is expected on its grandparent.
        m_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        m_FriendDB = m_DBManager.m_FriendDB;
        n_MessageCreateListCellManager = transform.parent.parent.GetComponent<Friend_MessageCreateListCellManager>();
    }

    // Update is called once per frame
    void Update()
    {   
        m_playAnimHandle.F_Update();


        if (getRewardsDelegate)
        {
            getRewardsDelegate = false;
            // Disables every collider under the button's grandparent so the reward can't be
            // claimed again.
            BoxCollider[] colliders = btnLabel.transform.parent.parent.GetComponentsInChildren<BoxCollider>();
            for (int i = 0; i < colliders.Length; i++)
            {
                colliders[i].enabled = false;
            }

            btnLabel.transform.parent.GetComponentInChildren<UISprite>().spriteName = "P_GrayBtnBG";
            btnLabel.text = words[2];//领取完成
            // Grey text and outline colours mark the claimed state.
            btnLabel.color = new Color(85f / 255f, 85f / 255f, 85f / 255f, 1);
            btnLabel.effectColor = new Color(44f / 255f, 51f / 255f, 66f / 255f, 1f);

            UIWidget[] temp5 = transform.GetComponentsInChildren<UIWidget>();

            for (int i = 0; i < temp5.Length; i++)
            {
                // Fades every widget in the row from fully opaque to transparent over 0.8 seconds;
                // the refresh follows after one second, once the fade has finished.
                TweenAlpha _tweenAlpha = TweenAlpha.Begin(temp5[i].gameObject, 0.8f, 0);
                _tweenAlpha.from = 1;
            }

            Invoke("RefreshUI", 1);
        }
    }

    public void RefreshUI()
    {
        // Asks MessageManager to request the message list again.
        MessageManager.getInstance().F_SendRequestMessage(FriendDB.RequestType.FriendMessage);
    }

    /// <summary>
    /// 初始化动画
    /// </summary>
    private void InitAnim()
    {
        m_playAnimHandle.F_SetPlayAnimObj(AnimStep);
        m_playAnimHandle.F_AddAnimAtlas(AnimAtlas);
        m_playAnimHandle.AnimPlaySpeed = FramesByOneSecond;
    }

    /// <summary>
    /// 仅供动画结束后的回调函数
    /// </summary>
    private void stepAnim_CallBack_Open()
    {
        // Reward rows don't move their content here; their board animates through
        // MsgCardDropDownBoard instead.
        if (hasReward)
        {
            return;
        }
        if (IsOpen)//打开状态时
        {
            // While opening, the content moves down by one step and the other rows shift by the
            // same negative amount. With step 5, each callback lowers both by 5.
            NeiRong.transform.localPosition = new Vector3(NeiRong.transform.localPosition.x, NeiRong.transform.localPosition.y - MovePosYByFrames, NeiRong.transform.localPosition.z);
            n_MessageCreateListCellManager.F_MoveOtherCell(-MovePosYByFrames);
        }
        else
        {
            NeiRong.transform.localPosition = new Vector3(NeiRong.transform.localPosition.x, NeiRong.transform.localPosition.y + MovePosYByFrames, NeiRong.transform.localPosition.z);
            n_MessageCreateListCellManager.F_MoveOtherCell(MovePosYByFrames);
        }

        // Opening stops below OpenHeight; closing stops once y passes 167.
        if (NeiRong.transform.localPosition.y < OpenHeight && IsOpen)
        {
            m_playAnimHandle.F_StopPlayAnim();
        }
        else if (NeiRong.transform.localPosition.y > 167 && !IsOpen)
        {
            m_playAnimHandle.F_StopPlayAnim();
        }
    }
    private void SetUnitMove(int unitVect)
    {
        MovePosYByFrames = unitVect;
    }

    /// <summary>
    /// 点击按钮条目里的按钮
    /// </summary>
    public void ClickBtn()
    {
        // Flipped first, so the branches below act on the new state.
        IsOpen = !IsOpen;
        
        // The id is posted before either request, so the reward request and the read request both
        // refer to this message.
        m_FriendDB.F_SetPostValue("&id=" + GetComponent<Friend_MessageListCell_Item_SystemX_UIManager>().F_GetMessageData().n_MessageID);

        if (hasReward)
        {
            Friend_MessageListCell_Item_SystemX_UIManager temp = GetComponent<Friend_MessageListCell_Item_SystemX_UIManager>();
            MsgCardDropDownBoard CardBoard = temp.n_DropDownGroups[1].GetComponent<MsgCardDropDownBoard>();

            if (IsOpen)
            {
                CardBoard.DropDown();
            }
            else
            {
                CardBoard.PackUp();
            }

            // After the reward is claimed, the label keeps the completed text.
            if (!getRewardsDelegate)
            {
                btnLabel.text = IsOpen ? words[1] : words[0];
            }

            // The reward request goes out only when the row closes after an earlier open and no
            // claim is already pending.
            if (!IsOpen && allowRewards && !getRewardsDelegate)
            {
                if (n_AppDelegate == null)
                {
                    n_AppDelegate = F_GetRewardFromServerFinished;
                }
                m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendMessageGetReward, n_AppDelegate);
            }

            allowRewards = true;
        }
        else
        {
            // Rows without a reward always show the collapsed text and send a read request with no
            // callback.
            btnLabel.text = words[0];
            m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendMessageReaded, null);
        }
        
        // Tells the list manager which row was clicked, then starts the step animation, passing
        // this object and the name of the callback method.
        n_MessageCreateListCellManager.F_MoveCellIndex(n_CellIndex);
        m_playAnimHandle.F_StartPlayAnim(true, true, transform.gameObject, "stepAnim_CallBack_Open");
    }

    private void F_GetRewardFromServerFinished()
    {
        Debug.Log("Friend_ListItem say:F_GetRewardFromServerFinished");

        getRewardsDelegate = true;
    }

    public void F_SetCellIndex(int nIndex)
    {
        n_CellIndex = nIndex;
    }

    /// <summary>
    /// Clears the open state and reward permission, so a re-enabled row starts collapsed and must
    /// be opened again before it can claim.
    /// </summary>
    void OnDisable()
    {
        allowRewards = false;
        IsOpen = false;
    }
}
