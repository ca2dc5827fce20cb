/*
 * Forwards a card's ID, level, experience and ATK and DEF strings unchanged to the attached
 * CardInfoMgr.
 */
using UnityEngine;

public class Friend_MainUI_Formation_CardInfoManager : MonoBehaviour
{
    public CardInfoMgr n_CardInfoManager;

    public void F_InitData(long nCardID, int nLevel, int nExp, string nATKCount, string nDEFCount)
    {
        n_CardInfoManager.F_SetBaseCardInfo(nCardID, nLevel, nExp, nATKCount, nDEFCount);

    }
}
