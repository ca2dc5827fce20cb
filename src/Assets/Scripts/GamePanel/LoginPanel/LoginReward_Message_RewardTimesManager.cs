/*
 * Shows the remaining reward count as text and as up to three marker sprites.
 */
using UnityEngine;
using System;
using System.Collections;

public class LoginReward_Message_RewardTimesManager : MonoBehaviour
{
	public UILabel n_LableReward;
	public UIFilledSprite n_SpriteOne;
	public UIFilledSprite n_SpriteTwo;
	public UIFilledSprite n_SpriteThree;

	private ArrayList n_RewardSignArr;

	public void F_SetRewardTimes(int nTimes)
	{
		n_LableReward.text = nTimes.ToString();

		// The list of markers is built on first use, so the order one, two, three is fixed.
		if(n_RewardSignArr == null)
		{
			n_RewardSignArr = new ArrayList();
			n_RewardSignArr.Add(n_SpriteOne);
			n_RewardSignArr.Add(n_SpriteTwo);
			n_RewardSignArr.Add(n_SpriteThree);
		}
		
		// Counts outside 0 to 2 change only the label and leave the markers as they were.
		if(nTimes > -1 && nTimes < n_RewardSignArr.Count)
		{		
			for(int i = 0; i < n_RewardSignArr.Count; i ++)
			{
				UIFilledSprite tSprite = n_RewardSignArr[i] as UIFilledSprite;
				tSprite.enabled = false;
				
				// With nTimes = 2, markers one and two are on and marker three is off.
				if(i < nTimes)
				{
					tSprite.enabled = true;
				}
			}
		}
	}
}
