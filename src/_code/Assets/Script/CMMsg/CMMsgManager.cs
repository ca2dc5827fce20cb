/*
 * Base component for login and registration input fields. A subclass picks a CheckMsgType and
 * implements F_CheckMsg, which calls one of the protected F_Check* methods to validate the text of
 * the UIInput on the same GameObject. Each check tests a character-set regex and a length range,
 * and some also test for empty input. The account and nickname checks then ask the server through
 * NetManager whether the value is free, reading the reply with F_ParserXML. Start must run before
 * any check, because it fills the tips, database and network references by tag.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Text.RegularExpressions;

public abstract class CMMsgManager : MonoBehaviour {

    #region Enum
    public enum CheckMsgType {//选择要处理数据的情况
        Name,
        Account,
        OldPassWord,
        PassWord,
        PassWord2,
        PhoneNumber,
        Null,
    }

    public enum CheckStringResult{//检测字符串格式后的返回结果
        StringFormFail,
        StringRepeat,
        StringLengthNotEnough,
        StringSuccess,
        StringDifferent,
        StringLengthOverflow,
        StringNull,
    }
    #endregion
    #region Static Field
    #endregion

    #region Field
    /// <summary>
    /// Chooses which branch of F_ParserXML collects results. The account and nickname checks pass
    /// it through, so it must be Account, Name or PhoneNumber for them to get a value back.
    /// </summary>
    public CheckMsgType n_CheckMsgType = CheckMsgType.Null;

    /// <summary>
    /// F_CheckPass2Word reads this object's UIInput, so it must be assigned on the second-password
    /// field.
    /// </summary>
    public GameObject n_CheckPassWordNeedInputOne;//当字符串需要检测另一个字符串时的，另一个字符串的对象.目前用于两次密码的检测。

    public GameObject n_TipsPrefab;

    private InitTipsManager n_InitTipsManager;

    protected  DBManager n_DBManager;

    private NetManager n_NetManager;

    #endregion

    #region Method
    public abstract void F_CheckMsg();

    // Use this for initialization
    void Start() {
        // Each lookup throws if no object carries the tag or it lacks the component. These
        // references stay null until Start has run.
        n_InitTipsManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>();
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        n_NetManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
    }

    /// <summary>
    /// 解析XML数据包
    /// </summary>
    /// <param name="XML">原始XML</param>
    /// <param name="TagPath">要解析的XMLTag</param>
    /// <param name="n_CheckMsgType">要处理数据的类型</param>
    private ArrayList F_ParserXML(string  XML,string TagPath,CheckMsgType n_CheckMsgType) {
        // Collects, as strings, the Result attribute of each node matching the XPath TagPath. The
        // list stays empty when nothing matches.
        ArrayList TextArr = new ArrayList();

        XmlDocument doc = new XmlDocument();
        // Stops LoadXml from fetching external DTDs or entities referenced by the reply.
        doc.XmlResolver = null;
        // Throws XmlException if the reply is not well-formed XML.
        doc.LoadXml(XML);//read xml file;

        XmlNodeList xn = doc.SelectNodes(TagPath);//column element name;
        if (xn != null)
        {
            if (xn.Count > 0)
            {
                // Account, Name and PhoneNumber each collect Result from every matched node in
                // document order; any other type leaves the list empty. A node without a Result
                // attribute makes the indexer return null, so .Value throws.
                switch (n_CheckMsgType)
                {
                    case CheckMsgType.Account:
                        foreach (XmlNode xn1 in xn)
                        {
                            TextArr.Add( xn1.Attributes["Result"].Value);
                        }
                        break;
                    case CheckMsgType.Name:
                        foreach (XmlNode xn1 in xn)
                        {
                            TextArr.Add(xn1.Attributes["Result"].Value);
                        }
                        break;
                    case CheckMsgType.PhoneNumber:
                        foreach (XmlNode xn1 in xn)
                        {
                            TextArr.Add(xn1.Attributes["Result"].Value);
                        }
                        break;
                }
            }
        }
        else {
            Debug.Log("当前收到空数据包，CMMsgManager或者网络有问题？");
        }
        return TextArr;
    }

    /// <summary>
    /// Inputs shorter than 12 characters are checked for digits only. Empty input fails the regex's
    /// one-or-more rule and gives StringFormFail.
    /// </summary>
    protected CheckStringResult F_CheckPhoneNum()
    {
        CheckStringResult n_CheckStringResult = CheckStringResult.StringNull;

        if (this.GetComponent<UIInput>().text.Length < 12)
        {
            if (F_CheckPhoneNumber(this.GetComponent<UIInput>().text))
            {
                n_CheckStringResult = CheckStringResult.StringSuccess;
            }
            else
            {
                n_CheckStringResult = CheckStringResult.StringFormFail;
            }
        }
        else {
            n_CheckStringResult = CheckStringResult.StringLengthNotEnough;
        }
        return n_CheckStringResult;
    }

    /// <summary>
    /// 检测账号格式，注意这里对象是账号对象。
    /// </summary>
    protected CheckStringResult F_CheckAccount()
    {
        // Empty input returns StringNull before any format or server check.
        CheckStringResult n_CheckStringResult = CheckStringResult.StringNull;

        if (string.IsNullOrEmpty(this.GetComponent<UIInput>().text))//判断是否输入为空
        {
            return n_CheckStringResult;
        }

        // Format is tested before length. For example "ab_c" gives StringFormFail, "abc12" (5
        // chars) gives StringLengthNotEnough and "abcdefghijklm" (13) gives StringLengthOverflow.
        // Only 6 to 12 letters or digits reach the server.
        if (F_CheckAccountMatch(this.GetComponent<UIInput>().text))
        {
            if (this.GetComponent<UIInput>().text.Length > 5 && this.GetComponent<UIInput>().text.Length < 13)
            {
                string BackData = "&account=" + this.GetComponent<UIInput>().text;
                // The call returns the reply string directly, so the check waits for it. The
                // request text looks like CHECK_ACCOUNT&account=player01, and the reply must hold
                // Text nodes under Data that carry a Result attribute.
                string XMLData = n_NetManager.F_SendLoginRequest("CHECK_ACCOUNT" + BackData);

                ArrayList tem = F_ParserXML(XMLData, "/Data/Text", n_CheckMsgType);
                // Only the first Result is used. An empty list here throws
                // ArgumentOutOfRangeException, and int.Parse below throws on non-numeric text.
                string n_ResultString = (string)tem[0];

                DBManager DBManagerTem = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
                int n_Result = int.Parse(n_ResultString);
                // A Result of 1 means the account is available and marks registration as allowed
                // in LoginDB. Any other number gives StringRepeat and clears that flag.
                if (n_Result == 1)
                {
                    n_CheckStringResult = CheckStringResult.StringSuccess;
                    DBManagerTem.m_LoginDB.accountRegistSucceed = true;
                }
                else
                {
                    n_CheckStringResult = CheckStringResult.StringRepeat;
                    DBManagerTem.m_LoginDB.accountRegistSucceed = false;
                }
            }
            else if(this.GetComponent<UIInput>().text.Length <= 5){
                n_CheckStringResult = CheckStringResult.StringLengthNotEnough;
            }
            else{
                n_CheckStringResult = CheckStringResult.StringLengthOverflow;
            }
        }
        else
        {
            n_CheckStringResult = CheckStringResult.StringFormFail;
        }
        return n_CheckStringResult;
    }

    /// <summary>
    /// 检测用户名格式
    /// </summary>
    protected CheckStringResult F_CheckName()
    {
        CheckStringResult n_CheckStringResult = CheckStringResult.StringNull;

        // Length 2 to 6 is checked before the character pattern, and there is no separate empty
        // check, so empty input gives StringLengthNotEnough. Nicknames that pass both checks go to
        // the game server rather than the login server.
        if (this.GetComponent<UIInput>().text.Length > 1 && this.GetComponent<UIInput>().text.Length < 7)
        {
            if (F_CheckUserNameString(this.GetComponent<UIInput>().text))
            {
                string BackData = "&nickname=" + this.GetComponent<UIInput>().text;
                string XMLData = n_NetManager.F_SendGameRequest("CHECK_NICKNAME" + BackData);

                ArrayList tem = F_ParserXML(XMLData, "/Data/Text", n_CheckMsgType);
                string n_ResultString = (string)tem[0];

                int n_Result = int.Parse(n_ResultString);
                // As with accounts, 1 from the server means the nickname is free; any other number
                // is reported as StringRepeat.
                if (n_Result == 1)
                {
                    n_CheckStringResult = CheckStringResult.StringSuccess;
                }
                else
                {
                    n_CheckStringResult = CheckStringResult.StringRepeat;
                }
            }
            else
            {
                n_CheckStringResult = CheckStringResult.StringFormFail;
            }
        }
        else
        {
            n_CheckStringResult = CheckStringResult.StringLengthNotEnough;
        }
        return n_CheckStringResult;
    }

    /// <summary>
    /// 检测密码
    /// </summary>
    protected CheckStringResult F_CheckPassWord()
    {
        // Same empty, alphanumeric and 6-to-12 length rules as F_CheckAccount, with no server
        // call.
        CheckStringResult n_CheckStringResult = CheckStringResult.StringNull;

        if (string.IsNullOrEmpty(this.GetComponent<UIInput>().text))//判断是否输入为空
        {
            return n_CheckStringResult;
        }

        if (F_CheckPassWordString(this.GetComponent<UIInput>().text))
        {
            if (this.GetComponent<UIInput>().text.Length > 5 && this.GetComponent<UIInput>().text.Length < 13)
            {
                n_CheckStringResult = CheckStringResult.StringSuccess;
            }
            else if (this.GetComponent<UIInput>().text.Length <= 5)
            {
                n_CheckStringResult = CheckStringResult.StringLengthNotEnough;
            }
            else
            {
                n_CheckStringResult = CheckStringResult.StringLengthOverflow;
            }
        }
        else
        {
            n_CheckStringResult = CheckStringResult.StringFormFail;
        }
        return n_CheckStringResult;
    }

    /// <summary>
    /// 检测第二次输入的密码
    /// </summary>
    protected CheckStringResult F_CheckPass2Word()
    {
        CheckStringResult n_CheckStringResult = CheckStringResult.StringNull;

        if (string.IsNullOrEmpty(this.GetComponent<UIInput>().text))//判断是否输入为空
        {
            return n_CheckStringResult;
        }

        if (F_CheckPassWordString(this.GetComponent<UIInput>().text))
        {
            if (this.GetComponent<UIInput>().text.Length > 5 && this.GetComponent<UIInput>().text.Length < 13)
            {
                // Reached only after format and length pass, so a mismatch is the last thing
                // reported. string.Equals compares ordinally and case-sensitively against the
                // first password field.
                if (string.Equals(n_CheckPassWordNeedInputOne.GetComponent<UIInput>().text,this.GetComponent<UIInput>().text))
                {
                    n_CheckStringResult = CheckStringResult.StringSuccess;
                }
                else
                {
                    n_CheckStringResult = CheckStringResult.StringDifferent;
                }

            }
            else if (this.GetComponent<UIInput>().text.Length <= 5)
            {
                n_CheckStringResult = CheckStringResult.StringLengthNotEnough;
            }
            else
            {
                n_CheckStringResult = CheckStringResult.StringLengthOverflow;
            }

        }
        else
        {
            n_CheckStringResult = CheckStringResult.StringFormFail;
        }
        return n_CheckStringResult;
    }

    /// <summary>
    /// 检测邮箱格式
    /// </summary>
    protected bool F_CheckEmailIsMatch(string n_Email)
    {
        bool Result = false;
        string emailPattern = @"^([a-z0-9A-Z]+[-|\.]?)+[a-z0-9A-Z]@([a-z0-9A-Z]+(-[a-z0-9A-Z]+)?\.)+[a-zA-Z]{2,}$";

        Regex emailReg = new Regex(emailPattern);

        if (emailReg.IsMatch(n_Email))
        {
            Result = true;
        }
        return Result;
    }

    /// <summary>
    /// 检测账号格式
    /// </summary>
    protected bool F_CheckAccountMatch(string Account)
    {
        bool Result = false;
        // Accepts one or more ASCII letters or digits and nothing else, so spaces, underscores and
        // non-Latin characters fail.
        string emailPattern = @"^[A-Za-z0-9]+$";

        Regex emailReg = new Regex(emailPattern);

        if (emailReg.IsMatch(Account))
        {
            Result = true;
        }
        return Result;
    }

    /// <summary>
    /// 检测密码
    /// </summary>
    protected bool F_CheckPassWordString(string PassWord)
    {
        bool Result = false;
        // Same pattern as F_CheckAccountMatch, so passwords are limited to ASCII letters and
        // digits.
        string emailPattern = @"^[A-Za-z0-9]+$";

        Regex emailReg = new Regex(emailPattern);

        if (emailReg.IsMatch(PassWord))
        {
            Result = true;
        }
        return Result;
    }

    /// <summary>
    /// 检测用户名
    /// </summary>
    protected bool F_CheckUserNameString(string UserName)
    {
        bool Result = false;

        string emailPattern = @"";//可以输入（’_‘）非英文数字格式的字符


        Regex emailReg = new Regex(emailPattern);

        if (emailReg.IsMatch(UserName))
        {
            Result = true;
        }
        return Result;
    }

    /// <summary>
    /// 检测手机号码格式
    /// </summary>
    protected bool F_CheckPhoneNumber(string number)
    {
        bool Result = false;
        // Digits only, at least one; a plus sign, spaces or dashes make it fail.
        string emailPattern = @"^[0-9]+$";

        Regex emailReg = new Regex(emailPattern);

        if (emailReg.IsMatch(number))
        {
            Result = true;
        }
        return Result;
    }

    /// <summary>
    /// YPoint is passed on to InitTipsManager as the tip's Y value and defaults to -110.
    /// </summary>
    protected void F_ShowTips(string TipsText,int YPoint = -110)
    {
        n_InitTipsManager.F_InitTips(n_TipsPrefab, TipsText, YPoint);
    }
    #endregion
}
