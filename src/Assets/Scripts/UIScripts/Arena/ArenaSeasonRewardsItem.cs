/*
 * Fills one row of the full season reward list from a reward config row: coin and cash amounts, up
 * to three item slots, and a label for the rank range the row covers.
 */
using UnityEngine;

public class ArenaSeasonRewardsItem : MonoBehaviour {

	public UILabel seasonCoins, seasonCash;
	public GameObject[] seasonItemGroups;
    public string[] despWords;
    public UILabel rankLabel;
    public string nocardtext;



	public void Show(ArenaConfigDB.ArenaRewardData data)
    {
        seasonCoins.text = data.Money >= 0 ? data.Money.ToString() : "0";
		seasonCash.text = data.Ingot >= 0 ? data.Ingot.ToString() : "0";
		
        int count = 0;

		int p1Count = data.Prop_ID1 > 0 ? 1 : 0;
		int p2Count = data.Prop_ID2 > 0 ? 1 : 0;
		int p3Count = data.Prop_ID3 > 0 ? 1 : 0;

		count = p1Count + p2Count + p3Count;
		
		UnityEngine.Debug.Log("RewardItem Count = " + count); 

		if (count > 0)
		{
			seasonItemGroups[count - 1].SetActive(true);
			BtnHitItem[] items = seasonItemGroups[count - 1].transform.GetComponentsInChildren<BtnHitItem>();

			for (int i=0; i<items.Length; i++)
			{
				switch(i)
				{
				case 0:
					items[i].F_InitItem(data.Prop_ID1, data.Number1);
					break;
				case 1:
					items[i].F_InitItem(data.Prop_ID2, data.Number2);
					break;
				case 2:
					items[i].F_InitItem(data.Prop_ID3, data.Number3);
					break;
				default:
					break;

				}
			}
        }
        else
        {
            // count is 0 here, so the first group's single slot is reused to show nocardtext, with
            // its count label and background hidden.
            seasonItemGroups[count].SetActive(true);
            BtnHitItem items = seasonItemGroups[count].transform.GetComponentInChildren<BtnHitItem>();
            items.mNameLabel.text = nocardtext;
			items.FontCoutain.GetComponent<UILabel>().enabled = false;
			items.Bg.GetComponent<UISprite>().enabled = false;
        }

        if (data.End_rank == data.Start_rank)
        {
            rankLabel.text = despWords[0] + data.Start_rank.ToString() + despWords[1];
        }
        else
        {
            // An End_rank of 999999 marks an open-ended range, shown as greater than the rank just
            // before Start_rank; for example, Start_rank 1001 gives ">1000". Any other range joins
            // both ends with "~" between despWords[0] and despWords[1].
            rankLabel.text = data.End_rank == 999999 ? ">" + (data.Start_rank - 1) + despWords[1] :
                                                           despWords[0] + data.Start_rank + "~" + data.End_rank + despWords[1];                                               
        }

    }


}
