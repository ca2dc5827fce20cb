/*
 * Spawns a row of star prefabs under this object, one per count read from list cell data, spaced
 * along local x.
 */
using UnityEngine;
using System.Collections;

public class CreateListCellStarManager : MonoBehaviour
{
    public GameObject ListCellStarPrefab;

    /// <summary>
    /// Star i sits at x = 25*i, so the third star lands at 50.
    /// </summary>
    private int ListCellStarWidthDis = 25;
    public void F_CreateListCellStar(Transform Parent, ArrayList ListCellDataArr)
    {
        // Element 2 holds the count as text; int.Parse throws on non-integers, and zero or
        // negative spawns nothing.
        int n_Star = int.Parse(ListCellDataArr[2].ToString());
        for (int i = 0; i < n_Star; i++)
        {
            GameObject CretaeListCell = Instantiate(ListCellStarPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            CretaeListCell.transform.parent = this.gameObject.transform;
            CretaeListCell.transform.localScale = Vector3.one;
            CretaeListCell.transform.localPosition = new Vector3(ListCellStarWidthDis * i, 0, 0);
        }
        
    }
}
