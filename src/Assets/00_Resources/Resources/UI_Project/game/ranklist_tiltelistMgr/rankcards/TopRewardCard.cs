/*
 * Fills one reward card with money, gold and exp labels and a rank caption wrapped by the two
 * titlecover strings. It shows one reward panel, chosen by how many goods entries the card has.
 */
using UnityEngine;

public class TopRewardCard : MonoBehaviour
{
    public UILabel moneyLabel;
    public UILabel goldLabel;
    public UILabel expLabel;
    public UILabel topIndexLabel;
    public string[] titlecover;
    public GameObject[] RewardPanels;

    public void Create(int money, int gold, int exp, string topIndex, int rewardCount, string[] cardData)
    {


        foreach (GameObject rewardPanel in RewardPanels)
        {
            rewardPanel.SetActive(false);
        }

        moneyLabel.text = money.ToString();
        goldLabel.text = gold.ToString();
        expLabel.text = exp.ToString();
        topIndexLabel.text = titlecover[0] + " " + topIndex + " " + titlecover[1];

        // rewardCount must be between 1 and RewardPanels.Length; a count of 2 shows
        // RewardPanels[1].
        RewardPanels[rewardCount-1].SetActive(true);

        BtnHitItem[] belongTopBtnHitItems = RewardPanels[rewardCount-1].GetComponentsInChildren<BtnHitItem>();

        for(int i = 0;i < belongTopBtnHitItems.Length;i++)
        {
            if (i < cardData.Length && !string.IsNullOrEmpty(cardData[i]))
            {
                // Each entry is read as two integers on either side of '^', so "12^3" gives 12 and
                // 3; a missing or empty entry hides the whole panel instead.
                belongTopBtnHitItems[i].F_InitItem(int.Parse(cardData[i].Split('^')[0]),
                                                    int.Parse(cardData[i].Split('^')[1]));
            }
            else
            {
                RewardPanels[rewardCount-1].gameObject.SetActive(false);
            }
        }
    }
}
