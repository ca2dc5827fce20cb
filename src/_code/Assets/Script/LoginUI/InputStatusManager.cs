/*
 * Base for components that track which input fields are valid. Subclasses write into the shared
 * n_InputStatus array through F_SetInputStatus, and F_GetInputStatus returns that same array
 * rather than a copy, so callers see later changes.
 */
using UnityEngine;

/// <summary>
/// 输入框状态管理类接口
/// </summary>

abstract public class InputStatusManager : MonoBehaviour {

    public enum InputStatusType
    {
        Account,
        Name,
        OldPassWord,
        PassWord,
        PassWord2,
        PhoneNumber,
    }

    protected bool[] n_InputStatus = new bool[5];

    public abstract void F_SetInputStatus(InputStatusType n_InputStatusType,bool n_Status);

    public bool[] F_GetInputStatus()
    {
        return n_InputStatus;
    }

}
