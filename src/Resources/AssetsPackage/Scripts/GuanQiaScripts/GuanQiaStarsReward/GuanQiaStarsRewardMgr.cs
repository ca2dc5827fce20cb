/*
 * Shows a chapter's accumulated-star reward list and keeps a claim status for each reward group.
 * UpdateUIWidget fills the groups from dictionaries and stores the GuanQiaChoiceMgr.
 * SetReceiveStats records statuses by index, and UpdateReceiveStats pushes them to the groups.
 * ClickCloseBtn always hides the panel, but hands control back to the stored manager only when no
 * status equals 2.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * GuanQiaStarsRewardMgr.cs
 * 章节累计星奖励结算列表框
 */
public class GuanQiaStarsRewardMgr : MonoBehaviour
{
    
    GuanQiaChoiceMgr mgr;
    public List<GuanQiaStarsRewardSon> RewardGroupList;
    /// <summary>
    /// One status per group index, written by SetReceiveStats, shown as text by UpdateReceiveStats
    /// and checked for the value 2 by ClickCloseBtn.
    /// </summary>
    List<int> nListStats = new List<int>(3); 

    public void UpdateUIWidget(List<Dictionary<string,string>> arg,int chapter,GuanQiaChoiceMgr mgr)
    {
        this.mgr = mgr;
        // arg needs at least one dictionary per group, each with the keys coin, yuanBao, propCount
        // and props. titleNum is optional and is never applied to group 2.
        for (int i = 0; i < RewardGroupList.Count;i++ )
        {
            RewardGroupList[i].Init(chapter,i,this);
            RewardGroupList[i].SetCoinLabel(arg[i]["coin"]);
            RewardGroupList[i].SetYuanbaoLabel(arg[i]["yuanBao"]);
            RewardGroupList[i].SetRwCount(arg[i]["propCount"]);
            RewardGroupList[i].SetRwThings(arg[i]["props"]);
            if (arg[i].ContainsKey("titleNum") && i != 2)
            {
                RewardGroupList[i].SetTitleStarsNum(arg[i]["titleNum"]);
            }
                
        }
    }

    public void SetReceiveStats(int index,int _stats)
    {
        lock (nListStats)
        {
            // An index past the end is appended at the end, not placed at that index. With Count
            // 0, a call for index 2 lands in slot 0, so first calls must come in order 0, 1, 2.
            if (nListStats.Count < index + 1)
            {
                nListStats.Add(_stats);
            }
            else
            {
                nListStats[index] = _stats;
            }
        }
        for (int i = 0; i < nListStats.Count; i++)
        {
            Debug.Log("index[" + i + "] = " + nListStats[i]);
        }
    }

    public void UpdateReceiveStats()
    {
        // Groups with no recorded status yet keep whatever they showed before.
        for (int i = 0; i < RewardGroupList.Count; i++)
        {
            if (i < nListStats.Count)
            {
                RewardGroupList[i].SetStatusGroup(nListStats[i].ToString());
            }
        }
    }

    public void ClickCloseBtn()
    {
        bool flag = true;
        for (int i = 0; i < nListStats.Count; i++)
        {
            if (nListStats[i] == 2) flag = false;
        }
       
        // mgr is only set by UpdateUIWidget, so that must have run before closing.
        if (flag) 
        {
            this.mgr.IsRewarding = false;
            this.mgr.SetChestStatus(this.mgr.GetTotalStars());
        }
        this.gameObject.SetActive(false);
    }
}
