/*
 * Drives a drop-down message board that slides open or shut and shows a title, a description, up
 * to three values and up to three reward cards. InitContent must run before DropDown or PackUp. It
 * picks the has-card or no-card background, and that choice also sets where the board rests when
 * closed. DropDown tweens the board from that rest position to zero over one second and shifts the
 * list cells below it by the same offset. PackUp reverses both moves.
 */
using UnityEngine;

public class MsgCardDropDownBoard : MonoBehaviour {

    public Transform myBoard;

    public UILabel n_Title;

    public UILabel n_Desp;

    public UILabel[] n_Value;

    public UILabel[] n_Help;

    public BtnHitItem[] n_RewardCards;

    public UISprite[] n_BackGrounds;//第一个为有卡，第二个为无卡

    public Transform noCardTrans;

    public Transform hasCardTrans;

    private string rewardCards;

    #region 板子伸缩逻辑

    public void DropDown()
    {
        // The closed position depends on which background InitContent enabled; an enabled
        // n_BackGrounds[0] means cards are shown.
        Vector3 runtimeTarget = n_BackGrounds[0].enabled ? hasCardTrans.localPosition : noCardTrans.localPosition;
        TweenPosition positionTween = TweenPosition.Begin(myBoard.gameObject, 1.0f, Vector3.zero);
        positionTween.from = runtimeTarget;
        positionTween.method = UITweener.Method.EaseOut;

        // The offset is zero minus the closed position. For example, a closed y of 120 moves the
        // cells below by -120 in y.
        NotifyOtherCardDrop(Vector3.zero - runtimeTarget);
    }

    private void NotifyOtherCardDrop(Vector3 distance)
    {
        // Searches the grandparent for drag-panel contents and tweens only those lower than this
        // board's parent cell whose own parent has no UIDraggablePanel.
        UIDragPanelContents[] arrayTemp = transform.parent.parent.GetComponentsInChildren<UIDragPanelContents>();
        for (int i = 0; i < arrayTemp.Length; i++)
        {
            if (arrayTemp[i].transform.localPosition.y < transform.parent.localPosition.y
                && arrayTemp[i].transform.parent.GetComponent<UIDraggablePanel>() == null)
            {
                // The target is the cell's current position plus the offset, so a repeated click
                // starts from wherever the cell is now.
                TweenPosition positionTween = TweenPosition.Begin(arrayTemp[i].gameObject, 1.0f, arrayTemp[i].transform.localPosition + distance);
                positionTween.method = UITweener.Method.EaseOut;
            }
        }
    }

    public void PackUp()
    {
        Vector3 runtimeTarget = n_BackGrounds[0].enabled ? hasCardTrans.localPosition : noCardTrans.localPosition;
        TweenPosition positionTween = TweenPosition.Begin(myBoard.gameObject, 1.0f, runtimeTarget);
        positionTween.from = Vector3.zero;
        positionTween.method = UITweener.Method.EaseIn;

        // Cells below move by the closed position, which undoes DropDown's shift.
        NotifyOtherCardUp(runtimeTarget - Vector3.zero);
    }

    private void NotifyOtherCardUp(Vector3 distance)
    {
        // Uses the same filter as NotifyOtherCardDrop; the two differ only in the sign of the
        // offset passed in.
        UIDragPanelContents[] arrayTemp = transform.parent.parent.GetComponentsInChildren<UIDragPanelContents>();
        for (int i = 0; i < arrayTemp.Length; i++)
        {
            if (arrayTemp[i].transform.localPosition.y < transform.parent.localPosition.y
                && arrayTemp[i].transform.parent.GetComponent<UIDraggablePanel>() == null)
            {
                TweenPosition positionTween = TweenPosition.Begin(arrayTemp[i].gameObject, 1.0f, arrayTemp[i].transform.localPosition + distance);
                positionTween.method = UITweener.Method.EaseOut;
            }
        }
    }
    #endregion

    #region 板子内容刷新

    public void InitContent(string title, string desp, string[] values, string rewardCards, string rewardCount)
    {
        n_Title.text = title;
        n_Desp.text = desp;
        // Values are written only when both label arrays have more than two entries, and values
        // must then hold at least three strings. The loop below indexes n_Help with each n_Value
        // index.
        if (n_Value != null && n_Value.Length > 2 && n_Help != null && n_Help.Length > 2)
        {
            n_Value[0].text = values[0];
            n_Value[1].text = values[1];
            n_Value[2].text = values[2];

            for (int i = 0; i < n_Value.Length; i++)
            {
                // An empty or "0" value hides both the value label and its help label. For
                // example, values {"5","0",""} leave only the first pair visible.
                n_Help[i].enabled = n_Value[i].text == string.Empty || n_Value[i].text == "0" ? false : true;
                n_Value[i].enabled = n_Value[i].text == string.Empty || n_Value[i].text == "0" ? false : true;
            }
        }
        // A missing reward string or "0,0,0" means no cards. The no-card background is used, the
        // board is placed at the no-card rest position, and the fourth help label is hidden.
        if (string.IsNullOrEmpty(rewardCards) || rewardCards == "0,0,0")
        {
            n_BackGrounds[0].enabled = false;
            n_BackGrounds[1].enabled = true;
            myBoard.localPosition = noCardTrans.localPosition;
            n_Help[3].enabled = false;
        }
        else
        {
            n_BackGrounds[1].enabled = false;
            n_BackGrounds[0].enabled = true;
            myBoard.localPosition = hasCardTrans.localPosition;
            n_Help[3].enabled = true;
        }
        if (n_RewardCards != null && n_RewardCards.Length > 0)
        {
            // A missing ID or count string hides every card slot (only when there are more than
            // two) and stops.
            if (string.IsNullOrEmpty(rewardCards) || string.IsNullOrEmpty(rewardCount))
            {
                Debug.LogError("RewardCards is null or empty!");
                if (n_RewardCards != null && n_RewardCards.Length > 2)
                {
                    for (int i = 0; i < n_RewardCards.Length; i++)
                    {
                        n_RewardCards[i].gameObject.SetActive(false);
                    }
                }
                return;
            }
            Debug.Log("RewardCards = "+rewardCards);
            Debug.Log("RewardCards = "+rewardCount);

            // Both lists are comma separated and matched by index. For example, "101,0,203" with
            // "2,1,-1" shows only card 101 with count 2: the second entry has ID 0 and the third
            // has count -1.
            string[] cardIDArray = rewardCards.Split(',');
            string[] cardCountArray = rewardCount.Split(',');

            OnRewardCards(cardIDArray, cardCountArray);
        }
    }

    private void OnRewardCards(string[] cardIDArray, string[] cardCountArray)
    {
        // Accepts one to three IDs and one to three counts. Any other size only logs warnings and
        // leaves the slots as they were.
        if (cardIDArray.Length > 0 && cardIDArray.Length <= 3 && cardCountArray.Length > 0 && cardCountArray.Length <= 3)
        {
            if (n_RewardCards != null && n_RewardCards.Length > 2)
            {
                // A slot is hidden first for each ID index, so slots for skipped entries stay
                // hidden.
                for (int i = 0; i < cardIDArray.Length; i++)
                {
                    n_RewardCards[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < cardIDArray.Length; i++)
                {
                    // ID "0" or count "-1" marks an empty slot; otherwise both strings are parsed
                    // to ints for F_InitItem.
                    if (cardIDArray[i] != "0" && cardCountArray[i] != "-1")
                    {
                        n_RewardCards[i].gameObject.SetActive(true);
                        n_RewardCards[i].F_InitItem(int.Parse(cardIDArray[i]), int.Parse(cardCountArray[i]));
                    }
                }
            }
        }
        else
        {
            Debug.LogWarning("RewardCardIDs`s count out of scope! current count = " + cardIDArray.Length);
            Debug.LogWarning("RewardCardCounts`s count out of scope! current count = " + cardCountArray.Length);
        }
    }

    #endregion
}
