/*
 * Rates a level clear from the time used and the number of failed boss kills. Each input maps to a
 * score of 20, 30, 40 or 50, where more time or more failures scores lower. The lower of the two
 * scores picks the rating: 50 gives S, 40 A, 30 B and 20 C.
 */
using UnityEngine;

public class GuanQia_PingJia
{
    /// <summary>
    /// 根据时间和死亡次数进行评价
    /// 返回评价的结果
    /// </summary>
    /// <param name="_UseTime"></param>
    /// <param name="_KillBossFailCount"></param>
    /// <returns></returns>
    public EM_GuanQiaRatings F_PingJia(int _UseTime,int _KillBossFailCount)
    {
        // Both scores start at 50. A time from 181 to 359 matches no branch below and keeps 50,
        // the same as 180 or less.
        int TimeScroe = 50, KillBossScroe = 50;
        EM_GuanQiaRatings tmpEM_GuanQiaRatings = EM_GuanQiaRatings.S;
        //时间最差评分20，最好评分50
        if (_UseTime >= 1440)
        {
            TimeScroe = 20;
        }
        else if (_UseTime >= 720)
        {
            TimeScroe = 30;
        }
        else if (_UseTime >= 360)
        {
            TimeScroe = 40;
        }
        else if (_UseTime <= 180)
        {
            TimeScroe = 50;
        }
        //杀BOSS的次数最少0次最好50分最差20分
        if (_KillBossFailCount >= 3)
        {
            KillBossScroe = 20;
        }
        else if (_KillBossFailCount >= 2)
        {
            KillBossScroe = 30;
        }
        else if (_KillBossFailCount >= 1)
        {
            KillBossScroe = 40;
        }
        else if (_KillBossFailCount <= 0)
        {
            KillBossScroe = 50;
        }

        int PingJiaNum = 0;
        // The worse score wins. Time 800 scores 30 and zero failures scores 50, so 30 is used and
        // the rating is B.
        if (TimeScroe > KillBossScroe)
        {
            PingJiaNum = KillBossScroe;
        }
        else
        {
            PingJiaNum = TimeScroe;
        }

        if (PingJiaNum == 50)
        {
            return EM_GuanQiaRatings.S;
        }
        else if (PingJiaNum == 40)
        {
            return EM_GuanQiaRatings.A;
        }
        else if (PingJiaNum == 30)
        {
            return EM_GuanQiaRatings.B;
        }
        else if (PingJiaNum == 20)
        {
            return EM_GuanQiaRatings.C;
        }
        else
        {
            Debug.LogError("F_PingJia______");
        }
        return EM_GuanQiaRatings.C;

    }
}
