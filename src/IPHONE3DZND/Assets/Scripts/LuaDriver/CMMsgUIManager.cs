/*
 * Tracks whether the name and password inputs are valid, in slots 0 and 1 of the inherited
 * n_InputStatus array. On Start it hides or shows the password input according to the login
 * record's m_isUpdatePassWord flag.
 */
using UnityEngine;

public class CMMsgUIManager : InputStatusManager
{
    public GameObject TipsPanel =null;
    public GameObject n_InputPassWord = null;

    private DBManager n_DBManager=null;

    void Start()
    {
        // Found once by the DBManager tag; Start assumes that object exists and has a DBManager
        // component.
        if(n_DBManager==null)
        {
            n_DBManager=GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager>();
        }

        // When the flag is true, the password input and its children are deactivated; otherwise
        // they are activated. A null reference skips both.
        if (n_DBManager.m_LoginDB.F_GetLoginValue().m_isUpdatePassWord)
        {
            if(n_InputPassWord!=null)
            {
                n_InputPassWord.SetActiveRecursively(false);
            }
        }       
        else
        {
            if(n_InputPassWord!=null)
            {
                n_InputPassWord.SetActiveRecursively(true);
            }
        }
    }

    public override void F_SetInputStatus(InputStatusManager.InputStatusType n_InputStatusType, bool n_Status)
    {
        switch(n_InputStatusType)
        {
            case InputStatusManager.InputStatusType.Name:
                n_InputStatus [0] = n_Status;
                break;
            case InputStatusManager.InputStatusType.PassWord:
                n_InputStatus [1] = n_Status;
                break;
            default:
                break;
        }
    }
}
