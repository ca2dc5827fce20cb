/*
 * Fetches the player's furthest reached ordinary and hero chapters from the server and stores them
 * in FairyData. newInstance attaches a fresh handle to the scene's UIAnchor object.
 * SendRequestForLastChapterReach sends a HURDLES_INFO request whose callback parses the XML reply.
 * The next Update after parsing removes the component.
 */
using System;
using System.Xml;
using UnityEngine;

public class FairyNetHandle : MonoBehaviour
{
    private CustomDelegate.ReqAsyncDelegate responseDelegate;
    private bool isServerRespondent;

    public static FairyNetHandle newInstance()
    {
        FairyNetHandle fairyNetHandle =
            ((UIAnchor) UnityEngine.Object.FindObjectOfType(typeof (UIAnchor))).gameObject.AddComponent<FairyNetHandle>();
        return fairyNetHandle;
    }
    
    /// <summary>
    /// 发送请求
    /// </summary>
    public void SendRequestForLastChapterReach()
    {
        responseDelegate = OnChapterReachInfoResponse;
        ((NetManager)FindObjectOfType(typeof(NetManager))).F_SendGameRequestAsync("HURDLES_INFO", responseDelegate);
    }

    /// <summary>
    /// 处理数据
    /// </summary>
    private void OnChapterReachInfoResponse(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        Debug.Log("********ParserChapterReachInfoXML**********" + XML);
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(XML);
        // Each Data/info element carries both chapter ids as attributes. With several elements the
        // last one wins, and with none FairyData keeps its values.
        XmlNodeList nodeList = xmlDoc.SelectNodes("Data/info");
        if (nodeList.Count > 0)
        {
            foreach (XmlNode xNode in nodeList)
            {
                string ordinaryChapter = xNode.Attributes["commonBigHurdlesId"].Value;
                string heroChapter = xNode.Attributes["bestBigHurdlesId"].Value;
                // An empty attribute leaves the stored value alone. A non-positive id becomes 1,
                // so "0" stores 1 and "7" stores 7. A non-numeric id makes int.Parse throw before
                // the flag is set.
                if (!string.IsNullOrEmpty(ordinaryChapter))
                {
                    var ordinaryChapterId = int.Parse(ordinaryChapter);
                    if (ordinaryChapterId > 0)
                    {
                        FairyData.getInstance().lastOrdinaryChapter = ordinaryChapterId;
                    }
                    else
                    {
                        FairyData.getInstance().lastOrdinaryChapter = 1;
                    }
                }

                if (!string.IsNullOrEmpty(heroChapter))
                {
                    var heroChapterId = int.Parse(heroChapter);
                    if (heroChapterId > 0)
                    {
                        FairyData.getInstance().lastHeroChapter = heroChapterId;
                    }
                    else
                    {
                        // Non-positive hero ids fall back to 51 rather than 1.
                        FairyData.getInstance().lastHeroChapter = 51;
                    }
                }
            }
        }
        // Destruction waits for Update, which clears the flag and removes only this component, not
        // its GameObject.
        isServerRespondent = true;
    }

    private void Update()
    {
        if (isServerRespondent)
        {
            isServerRespondent = false;
            Destroy(this);
        }
    }
}
