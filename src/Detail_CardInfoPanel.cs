/*
 * Forwards a card's base id and optional stats to the CardInfoMgr on n_CardInfo; any omitted stat
 * arrives as -1.
 */
using UnityEngine;

public class Detail_CardInfoPanel : MonoBehaviour {
	//类型，等级，武力，智力，统帅，升级经验
	public GameObject n_CardInfo;
	
	public void F_InitCardInfo(long CardBaseID, int nATKMax = -1, int nATKMin = -1, int nDEFMax = -1, int nDEFMin = -1, int nLevel = -1, int nExp = -1)
	{
		n_CardInfo.GetComponent<CardInfoMgr>().F_SetCardInfo(CardBaseID, nATKMax, nATKMin, nDEFMax, nDEFMin, nLevel, nExp);
	}
}
