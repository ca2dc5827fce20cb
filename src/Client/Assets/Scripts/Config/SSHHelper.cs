using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;

/// <summary>
/// 列出资源服务器上某个目录里的文件 (图片包 Img/, 临时图片 TepImg/), 供 ResourcesDownConfig 决定下载哪些。
/// 资源服务器走 HTTP: 目录地址返回目录页 (HTML 的链接, 或每行一个文件名)。
/// 别的地址 (ftp:// 等) 这里连不上: 答复"不可用", 即空列表。
/// </summary>
public class SSHHelper
{
    private string m_ServerUrl = string.Empty;

    /// <summary>
    /// 设置资源服务器地址; HTTP 资源服务器不需要账号和密码
    /// </summary>
    public void FtpUpDown(string nServerUrl, string nUserName, string nPassWord)
    {
        m_ServerUrl = nServerUrl == null ? string.Empty : nServerUrl.TrimEnd('/');
    }

    /// <summary>
    /// 列出目录 nDir (如 "Img/") 里的文件名 (如 "12.zip"), 等到服务器答复才返回
    /// </summary>
    public string[] GetFileList(string nDir)
    {
        List<string> fileList = new List<string>();
        if (!m_ServerUrl.StartsWith("http://") && !m_ServerUrl.StartsWith("https://"))
        {
            Debug.LogWarning("SSHHelper: not available: " + m_ServerUrl + "/" + nDir);
            return fileList.ToArray();
        }

        WWW www = new WWW(m_ServerUrl + "/" + nDir);
        while (!www.isDone)
        {
            Thread.Sleep(1);
        }
        if (www.error != null)
        {
            Debug.LogWarning("SSHHelper: " + m_ServerUrl + "/" + nDir + " " + www.error);
            return fileList.ToArray();
        }

        string text = www.text;
        //HTML 目录页: 取文件链接 (不要上级目录, 子目录, 排序链接)
        MatchCollection links = Regex.Matches(text, "href=\"([^\"?/]+)\"");
        if (links.Count > 0)
        {
            foreach (Match link in links)
            {
                string name = System.Uri.UnescapeDataString(link.Groups[1].Value);
                if (!fileList.Contains(name))
                {
                    fileList.Add(name);
                }
            }
            return fileList.ToArray();
        }
        //纯文字目录: 每行一个文件名
        string[] lines = text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string name = lines[i].Trim();
            if (name.Length > 0)
            {
                fileList.Add(name);
            }
        }
        return fileList.ToArray();
    }
}
