/*
 * Holds server data for the session. A static instance set in Start gives other scripts access
 * through getInstance, which returns null until that Start has run. The server list and the
 * last-used server are stored as given and read back through getters, and setting the list also
 * logs every entry. Start also asks the EventManager's InitTipsManager to build its tips panel.
 */
using UnityEngine;
using System.Collections;

public class GameDataManager : MonoBehaviour
{
    public struct ServerData
    {
        public string n_ServerIP;
        public string n_ServerPort;
        public string n_ServerArea;
        public string n_ServerName;
        public string n_ServerStatus;
        public bool n_ExistActer;
        public bool isOK;
    }

    public string[] ServerStatus;

    /// <summary>
    /// Null until F_SetServerDataArr is called.
    /// </summary>
    private ArrayList n_ServerDataArr;

    /// <summary>
    /// Holds the default struct, with null strings and false flags, until F_SetLastServerData is
    /// called.
    /// </summary>
    private ServerData lastServerData;


    private static GameDataManager instance;

    public static GameDataManager getInstance()
    {
        return instance;
    }

    // Use this for initialization
    void Start()
    {
        instance = this;
        GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>().F_InitTipsPanel();
    }

    /// <summary>
    /// 获取最后一次登陆的分区数据
    /// </summary>
    public ServerData F_GetLastServerData()
    {
        return lastServerData;
    }
    public void F_SetLastServerData(ServerData nServerData)
    {
        lastServerData = nServerData;
    }
    /// <summary>
    /// 获取服务器数据列表
    /// </summary>
    public ArrayList F_GetServerDataArr()
    {
        return n_ServerDataArr;
    }
    /// <summary>
    /// 设置服务器数据列表
    /// </summary>
    public void F_SetServerDataArr(ArrayList nServerData)
    {
        Debug.LogWarning("F_SetServerDataArr__________________");
        // Cloning keeps later adds or removals on the caller's list from changing the stored one.
        // A null argument throws, and the cast below throws for any element that is not a
        // ServerData.
        n_ServerDataArr = (ArrayList)nServerData.Clone();
        Debug.Log("F_SetServerDataArr________________Count__" + n_ServerDataArr.Count + "__");
        for (int i = 0; i < n_ServerDataArr.Count; i++)
        {
            ServerData n_ServerDataTemp = (ServerData)n_ServerDataArr[i];
            string des = "ServerName="+n_ServerDataTemp.n_ServerName  + 
                         "|ServerStatus="+n_ServerDataTemp.n_ServerStatus  +
                         "|ServerIP="+n_ServerDataTemp.n_ServerIP +
                         "|ServerPort" + n_ServerDataTemp.n_ServerPort;
            Debug.Log(des);
        }

    }

}
