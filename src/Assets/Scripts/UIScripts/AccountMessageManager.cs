/*
 * Shows the account name once at start: the bound account if it is usable, else the plain account.
 */
using UnityEngine;

public class AccountMessageManager : MonoBehaviour 
{
    //通用管理者
    DBManager n_DBManager;

    //账号赋值
    public UILabel n_LableAccount;

    void Start()
    {
        //通用管理者
        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        string t_AccountStr = n_DBManager.m_LoginDB.F_GetLoginValue().m_bandingAccount;
        // A bound value that is empty, "0" or at most 4 characters long, such as "1234", falls
        // back to m_strAccount.
        if (string.IsNullOrEmpty(t_AccountStr) || t_AccountStr == "0" || t_AccountStr.Length <= 4)
        {
            t_AccountStr = n_DBManager.m_LoginDB.F_GetLoginValue().m_strAccount;
        }
        n_LableAccount.text =t_AccountStr; 
    }
}
