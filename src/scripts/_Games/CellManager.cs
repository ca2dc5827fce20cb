/*
 * Holds a list cell's labels, buttons and star container, and passes the same row index to both
 * CellButtons whenever the index is set.
 */
using UnityEngine;

public class CellManager : MonoBehaviour
{

	public UILabel n_LableName;
	public UILabel n_LableLevel;
	public CellButton n_BtnIcon;
    public CellButton n_BtnChange;
    public GameObject n_StarManager;
	private int n_TagIndex = 0;

	public void F_SetCellTagIndex(int TagIndex)
	{
		n_TagIndex = TagIndex;
		n_BtnIcon.F_SetCellTagIndex(TagIndex);
		n_BtnChange.F_SetCellTagIndex(TagIndex);
	}

	public int F_GetCellTagIndex()
	{
		return n_TagIndex;
	}
}
