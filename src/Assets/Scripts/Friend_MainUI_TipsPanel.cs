/*
 * Base class for tips panels, which the panel manager fills through F_InitData after instantiating
 * them.
 */
using UnityEngine;
using System.Collections;

public abstract class Friend_MainUI_TipsPanel : MonoBehaviour 
{
    public abstract void F_InitData(ArrayList nData = null);
}
