/*
 * Contract for tip widgets set up with text, an end callback and a status flag.
 */
using UnityEngine;
public abstract class TipsManager : MonoBehaviour
{
    public abstract void F_InitTips(string TipsText, CustomDelegate.AppDelegate EndAnimaDelegate = null, bool nStatus = true);
}
