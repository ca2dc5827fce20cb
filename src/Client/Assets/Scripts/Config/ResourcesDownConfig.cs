/*
 * Works out which image packages the client must fetch and starts their downloads through
 * NetManager. F_DownImgFile lists the remote Img/ folder over FTP via SSHHelper and keeps each
 * file whose numeric name is above the local image version. It stores these in two parallel lists,
 * one for the address and one for the version. F_DownTepImgFile lists TepImg/, deletes local
 * TepImg files with no remote counterpart, and queues remote files that are missing locally.
 * Callers then use the count getters and the ByIndex methods to start downloads one at a time, and
 * F_GetDownFinshZipVer reports the version reached. The constructor finds the managers by tag, so
 * those tagged objects must exist when it runs.
 */
using UnityEngine;
using System.Collections.Generic;
public class ResourcesDownConfig
{
    private DBManager m_DBMgr;

    private NetManager m_NetMgr;

    private EventManager m_EventMgr;

    private AlertMgr m_AlertMgr;

    /// <summary>
    /// Index into m_VerList of the package before the one currently downloading; it starts at 0 and
    /// is set to index - 1 by F_DownLoadFileByIndex.
    /// </summary>
    private int m_DownLoadImgVerIndex=0;

    /// <summary>
    /// Appended together with m_VerList, so the same index gives a package URL and its version.
    /// </summary>
    private List<string> m_imgAddressList=new List<string>();

    private List<string> m_imgTepAddressList = new List<string>();

    private List<int> m_VerList = new List<int>();
    
	public ResourcesDownConfig ()
    {
        if (m_DBMgr == null)
        {
            m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (m_NetMgr == null)
        {

            m_NetMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();

        }

        if (m_EventMgr == null)
        {
            m_EventMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<EventManager>();
        }
        if (m_AlertMgr == null)
        {
            // AlertMgr is taken from the object tagged EventManager, not from a separate tag.
            m_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }
	}
    public void F_DownDBFile(string dataFileUrl)
    {
        // The whole data archive is saved under the name /AssetsGame.zip.
        m_NetMgr.F_StartDownLoadFile(dataFileUrl, "/AssetsGame.zip");
    }
    public void F_DownImgFile(int gameImgVer, string ImgUrl)
    {
        SSHHelper _SSHHelper=new SSHHelper();

        Debug.Log(ImgUrl + m_NetMgr.V_FtpName);

        _SSHHelper.FtpUpDown(ImgUrl, m_NetMgr.V_FtpName, m_NetMgr.V_FtpPassWord);

        string [] strArry=_SSHHelper.GetFileList("Img/");

        int verNum = 0;

        for (int i = 0; i < strArry.Length; i++)
        {
            // File names are expected as number.extension, e.g. "12.zip" gives 12; int.Parse
            // throws on any other name. Versions are kept in the order the listing returns them.
            string [] strTem1=strArry[i].Split('.');
            verNum = int.Parse(strTem1[0]);

            if (verNum > gameImgVer)
            {
                m_VerList.Add(verNum);

                m_imgAddressList.Add(ImgUrl + "/Img/" + strArry[i]); 
            }

        }
    }


    public void F_DownTepImgFile(string ImgUrl)
    {
        SSHHelper _SSHHelper = new SSHHelper();

        Debug.Log(ImgUrl + m_NetMgr.V_FtpName);

        _SSHHelper.FtpUpDown(ImgUrl, m_NetMgr.V_FtpName, m_NetMgr.V_FtpPassWord);

        string[] strArry = _SSHHelper.GetFileList("TepImg/");

        // An empty listing makes this index throw before any file is deleted.
        Debug.Log(strArry[0]);

        //先删除本地保存的所有文件 并且不是网络远端动态可更改资源
        ClearAllFiles(m_DBMgr.V_ResPath + "TepImg/",strArry);

        for (int i = 0; i < strArry.Length; i++)
        {

            string[] strTem1 = strArry[i].Split('.');

            // A file is queued only when no local name.png exists, so files kept by ClearAllFiles
            // are not fetched again; e.g. remote "bg.zip" is skipped if TepImg/bg.png is present.
            if (!System.IO.File.Exists(m_DBMgr.V_ResPath + "TepImg/" +strTem1[0]+".png"))
            {
                m_imgTepAddressList.Add(ImgUrl + "/TepImg/" + strArry[i]);

                Debug.Log("lllllllll:" + ImgUrl + "/TepImg/" + strArry[i]);
            }

        }
    }

    //注意这个地方最好关闭当前游戏，以免读写错误
    // 必须要先删除不必要的文件 再下载
    public void ClearAllFiles(string parentDir,string[] _strFileList)
    {
        // A missing directory is created instead, since there is nothing in it to delete.
        if (System.IO.Directory.Exists(parentDir))
        {
            Debug.Log(".....................................................999999999........" + parentDir);
            //得到所有文件名 包括文件后缀
            string[] fileName = System.IO.Directory.GetFiles(parentDir, "*.*");

            for (int i = 0; i < fileName.Length; i++)
            {
                //有一个引用标志
                bool isHaveFile = false;
                
                //循环上面得到的远程文件相对应 如果发现该文件在本地磁盘中存在 则不删除
                for (int j = 0; j < _strFileList.Length; j++)
                {
                    // The local path is split on '/' to get the file name, then both names are
                    // compared on the part before the first dot, so extensions are ignored: local
                    // "bg.png" matches remote "bg.zip".
                    string[] str1 = fileName[i].Split('/');

                    //得到文件名
                    str1 = str1[str1.Length - 1].Split('.');

                    string[] str2 = _strFileList[j].Split('.');

                    Debug.Log("+++++++++++++++++++++++++++++++++:" + str1[0] + ":" + str2[0]);
                    if ( str1[0]== str2[0])//说明这个文件存在
                    {
                        isHaveFile = true;
                    }

                }

                // Only local files with no matching remote name are deleted.
                if (!isHaveFile)
                {
                    System.IO.File.Delete(fileName[i]);
                }
              
            }
        }
        else
        {
            System.IO.Directory.CreateDirectory(parentDir);
        }
    }

    public int F_GetDownLoadImgNum()
    {
        Debug.Log("能够下载的文件数："+m_imgAddressList.Count);
        return m_imgAddressList.Count;
    
    }

    public int F_GetDownLoadTepImgNum()
    {
        return m_imgTepAddressList.Count;

    }
    public void F_DownLoadFileByIndex(int index)
    {
        if (index < m_imgAddressList.Count)
        {
            Debug.Log("F_DownLoadFileByIndex---------"+index);
            // Example: starting index 3 stores 2, so F_GetDownFinshZipVer(false) returns the
            // version of package 2; starting index 0 stores -1.
            m_DownLoadImgVerIndex = index - 1;
            m_NetMgr.F_StartDownLoadFile(m_imgAddressList[index], "imgUp.zip");
        }
    }

    public void F_DownLoadTepFileByIndex(int index)
    {
        if (index < m_imgTepAddressList.Count)
        {
            Debug.Log("F_DownLoadFileByIndex---------" + index);
            m_NetMgr.F_StartDownLoadFile(m_imgTepAddressList[index], "TepImg/imgUp.zip");
        }
    }

    public int F_GetDownFinshZipVer(bool isAllEnd)
    {
        // Returns 1 whenever the stored index is out of range, e.g. -1 after index 0 was started,
        // or an empty version list. With isAllEnd, the last listed version is returned.
        if (m_DownLoadImgVerIndex >= 0 && m_DownLoadImgVerIndex < m_VerList.Count)
        {
            if (isAllEnd)
            {
                return m_VerList[m_VerList.Count - 1];
            }
            else
            {
                return m_VerList[m_DownLoadImgVerIndex];
            }
        }
        return 1;
    }
}
