/*
 * Abstract base for list cells that take a name, level and account string to display.
 */
using UnityEngine;

public abstract class Friend_ListCellManager : MonoBehaviour 
{
    public abstract void F_InitData(string nName, string nLevel, string nAccount);
}
