using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Security.Cryptography;
using System.Linq;
using Mono.Data.Sqlite;
using UnityEngine;

public class CardDB : DataBase {
    private Dictionary<long, HasHumanCard> m_HumCardManage = new Dictionary<long, HasHumanCard>();   //卡牌
    private Dictionary<long, HasEquCard> m_EquCardManage = new Dictionary<long, HasEquCard>();   //装备
    private long m_tempCardId;
    private long m_tempNewCardId;
    private long m_tempOldCardNameId;
    private int m_tempLvUp;
    private int m_oldMinLvAtk;
    private int m_oldMaxLvAtk;
    private int m_oldMinLvDef;
    private int m_oldMaxLvDef;
    private bool m_isHumReal;
    private bool m_isEquReal;

    #region 关于卡牌数据加载的所需要的变量
    public bool n_beGetCardDataStatus = true;
    public enum EM_HasItemTable {
        CardTable,
        EquTable
    }
    public struct CardDataCompont {
        public int n_CardLv;
        public int n_Exp;
       public string n_ATKMax;
       public string n_ATKMin;
       public string n_DEFMin;
       public string n_DEFMAX;
    }
    private Dictionary<string, string> n_CardDataDic = new Dictionary<string, string>();
    private Dictionary<string, string> n_SQLDataDic = new Dictionary<string, string>();
    CustomDelegate.ReqAsyncDelegate n_GodListDataReqDelegate;
    CustomDelegate.ReqAsyncDelegate n_EquListDataReqDelegate;
    bool n_beGetMonsterDataFinish = false;
    bool n_beGetEquDataFinish = false;
    #endregion

    #region 卡牌强化的变量
    CustomDelegate.ReqAsyncDelegate n_PowerUpCardDelegate;
    CustomDelegate.ReqAsyncDelegate n_GetNewCardDelegate;
    int n_PowerUpNewLevel = 0;
    int n_PowerUpNewExp = 0;
    int n_PowerUpNewSpendGold = 0;
    HasHumanCard n_PowerUpNewCardData = null;
    HasEquCard n_PowerUpNewEquData = null;
    #endregion

    #region 卡牌转生的变量
    CustomDelegate.ReqAsyncDelegate n_RebirthReqDelegate;
    RebirthNewCard n_RebirthNewCardData = new RebirthNewCard();
    HasHumanCard n_RebirthCardData = null;
    #endregion

    #region 关于卡牌详细数据
        Dictionary<long, HasHumanCard> n_CardDetailDataDic = new Dictionary<long, HasHumanCard>();
        Dictionary<long, HasEquCard> n_EquDetailDataDic = new Dictionary<long, HasEquCard>();
    #endregion



    #region 卡牌强化的相关函数
        public bool F_IsMaxLev(int cardStar,int curLev)
        {
            int maxLevel = cardStar * 10;
            if (curLev < maxLevel)
                return false;
            return true;
        }

        public void F_SendRequestForBag(CustomDelegate.AppDelegate nAppDelegate = null)
        {
            F_ResetCardDataDic();
            F_SendGodListDataRequest(nAppDelegate);
            F_SendEquListDataRequest(nAppDelegate);
        }

        void F_SendGodListDataRequest(CustomDelegate.AppDelegate nAppDelegate = null)
        {
            if (n_GodListDataReqDelegate == null)
            {
                n_GodListDataReqDelegate = F_GetGodListDataDelegate;
            }
            if (nAppDelegate != null)
            {
                m_NetMgr.F_SendGameRequestAsync("HAS_GOD_LIST", n_GodListDataReqDelegate, nAppDelegate, false, 0, true);
            }
            else
            {
                m_NetMgr.F_SendGameRequestAsync("HAS_GOD_LIST", n_GodListDataReqDelegate, null, false, 0, true);
            }
        }

        void F_GetGodListDataDelegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
        {
            XmlDocument mXmlDoc = new XmlDocument();
            mXmlDoc.XmlResolver = null;
            mXmlDoc.LoadXml(XML);
            XmlNodeList mAllMonsterNode = mXmlDoc.SelectNodes("Data/hascard");
            if (mAllMonsterNode.Count > 0)
            {
                foreach (XmlNode mTmp in mAllMonsterNode)
                {
                    HasHumanCard TmpCard = new HasHumanCard();
                    TmpCard.id = long.Parse(mTmp.Attributes["id"].Value);
                    TmpCard.level = int.Parse(mTmp.Attributes["lv"].Value);
                    TmpCard.Exp = int.Parse(mTmp.Attributes["exp"].Value);
                    TmpCard.ReincarSkill = int.Parse(mTmp.Attributes["zsSkill"].Value);
                    TmpCard.ReLifeTime = int.Parse(mTmp.Attributes["Reincar"].Value);
                    TmpCard.isUse = (int.Parse(mTmp.Attributes["use"].Value) == 1) ? true : false;
                    int tmpBaseCardId = int.Parse(mTmp.Attributes["baseCardId"].Value);


                    TmpCard.baseInfo = m_DBMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(tmpBaseCardId);
                    
                    if (TmpCard.baseInfo != null)
                    {
                        CountHumCardInfo(TmpCard);
                        if (!m_HumCardManage.ContainsKey(TmpCard.id))
                        {
                            m_HumCardManage.Add(TmpCard.id, TmpCard);
                            if (!n_CardDataDic.ContainsKey(TmpCard.id.ToString()))
                            {
                                n_CardDataDic.Add(TmpCard.id.ToString(), string.Empty);
                                string tmpStr = F_ChangeSQLString(
                                    EM_HasItemTable.CardTable,
                                    TmpCard.id,
                                    TmpCard.baseInfo.start,
                                    TmpCard.level,
                                    TmpCard.baseInfo.type,
                                    TmpCard.baseInfo.groupId,
                                    TmpCard.ReLifeTime,
                                    TmpCard.baseInfo.id,
                                    TmpCard.end_maxAtk,
                                    TmpCard.end_maxDef,
                                    TmpCard.isUse);
                                if (!n_SQLDataDic.ContainsKey(TmpCard.id.ToString()))
                                {
                                    n_SQLDataDic.Add(TmpCard.id.ToString(), tmpStr);
                                }
                            }
                        }
                    }
                }
            }
            if (nAppDelegate != null)
            {
                nAppDelegate();
            }
            n_beGetMonsterDataFinish = true;
            F_CheckNetDataGetStatus();
        }

        void F_SendEquListDataRequest(CustomDelegate.AppDelegate nAppDelegate = null)
        {
            if (n_EquListDataReqDelegate == null)
            {
                n_EquListDataReqDelegate = F_GetEquListDataDelegate;
            }
            if (nAppDelegate != null)
            {
                m_NetMgr.F_SendGameRequestAsync("HAS_EQUIPMENT_LIST", n_EquListDataReqDelegate, nAppDelegate, false, 0, true);
            }
            else
            {
                m_NetMgr.F_SendGameRequestAsync("HAS_EQUIPMENT_LIST", n_EquListDataReqDelegate, null, false, 0, true);
            }
        }

        void F_GetEquListDataDelegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
        {
            XmlDocument mXmlDoc = new XmlDocument();
            mXmlDoc.XmlResolver = null;
            mXmlDoc.LoadXml(XML);
            XmlNodeList mAllEquNode = mXmlDoc.SelectNodes("Data/hasEqu");
            if (mAllEquNode.Count > 0)
            {
                foreach (XmlNode mTmp in mAllEquNode)
                {
                    HasEquCard TmpCard = new HasEquCard();
                    TmpCard.id = long.Parse(mTmp.Attributes["id"].Value);
                    TmpCard.level = int.Parse(mTmp.Attributes["lv"].Value);
                    TmpCard.Exp = int.Parse(mTmp.Attributes["exp"].Value);
                    TmpCard.isUse = (int.Parse(mTmp.Attributes["use"].Value) == 1) ? true : false;
                    TmpCard.baseInfo = m_DBMgr.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(long.Parse(mTmp.Attributes["baseEquId"].Value));
                    if (TmpCard.baseInfo != null)
                    {
                        CountEquCardInfo(TmpCard);
                        if (!m_EquCardManage.ContainsKey(TmpCard.id))
                        {
                            m_EquCardManage.Add(TmpCard.id, TmpCard);
                             if (!n_CardDataDic.ContainsKey(TmpCard.id.ToString()))
                             {
                                 n_CardDataDic.Add(TmpCard.id.ToString(), string.Empty);
                                 string tmpStr = F_ChangeSQLString(
                             EM_HasItemTable.EquTable,
                             TmpCard.id,
                             TmpCard.baseInfo.start,
                             TmpCard.level,
                             TmpCard.baseInfo.type,
                             -1,
                             0,
                             TmpCard.baseInfo.id,
                             TmpCard.end_maxAtk,
                             TmpCard.end_maxDef,
                             TmpCard.isUse);
                                 if (!n_SQLDataDic.ContainsKey(TmpCard.id.ToString()))
                                 {
                                     n_SQLDataDic.Add(TmpCard.id.ToString(), tmpStr);
                                 }
                             }
                        }
                    }
                }
            }
            if (nAppDelegate != null)
            {
                nAppDelegate();
            }
            n_beGetEquDataFinish = true;
            F_CheckNetDataGetStatus();
        }

        void F_CheckNetDataGetStatus()
        {
            if (n_beGetMonsterDataFinish && n_beGetEquDataFinish)
            {
                n_beGetMonsterDataFinish = false;
                n_beGetEquDataFinish = false;
                n_beGetCardDataStatus = false;
            }
        }

        public Dictionary<string, string> F_GetSQLDataDic()
        {
            return n_SQLDataDic;
        }

        public void F_AddNewCardData(string nkey = "")
        {
            if (!n_CardDataDic.ContainsKey(nkey))
            {
                n_CardDataDic.Add(nkey, string.Empty);
            }
        }

        public bool F_GetCardDataStatus()
        {
            return n_beGetCardDataStatus;
        }

        public void F_SetCardDataStatus()
        {
            n_beGetCardDataStatus = true;
        }

        public void F_ResetCardDataDic()
        {
        }

        string F_ChangeSQLString(
            EM_HasItemTable tableType,
            long nCardGID,
            int nStar,
            int nLevel,
            int nType,
            int nGroupID,
            int nReLifeTime,
            int nCardID,
            int nMaxATK,
            int nMaxDef,
            bool nUseStatus
            )
        {
            string tmpStr = string.Empty;
            int tmpUse = 0;
            switch (tableType)
            {
                case EM_HasItemTable.CardTable:
                    tmpStr = "INSERT INTO hasHumCard";
                    break;
                case EM_HasItemTable.EquTable:
                    tmpStr = "INSERT INTO hasEquCard";
                    break;
            }
            if (nUseStatus)
            {
                tmpUse = 1;
            }
            tmpStr += " (hasId,start,lv,type,grp,reLife,baseId,maxAtk,maxDef,isUse) VALUES (" +
                                     nCardGID.ToString() + "," +
                                     nStar.ToString() + "," +
                                     nLevel.ToString() + "," +
                                     nType.ToString() + "," +
                                     nGroupID.ToString() + "," +
                                     nReLifeTime.ToString() + "," +
                                     nCardID.ToString() + "," +
                                     nMaxATK.ToString() + "," +
                                     nMaxDef.ToString() + "," +
                                     tmpUse.ToString() + ")"; ;
            return tmpStr;
        }

        public void F_WriteDataToDisk()
        {
            if (n_SQLDataDic.Count > 0)
            {
                foreach (string tmpKey in n_SQLDataDic.Keys)
                {
                    string tmpValue = n_SQLDataDic[tmpKey];
                    m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpValue);
                }
            }
            F_SetCardDataStatus();
            n_SQLDataDic.Clear();
            V_IsRealData = true;
        }

        public int F_GetPowerUpFinishLevel()
        {
            return n_PowerUpNewLevel;
        }

        public int F_GetPowerUpFinishExp()
        {
            return n_PowerUpNewExp;
        }

        public void F_UpdatePowerUpFinishPlayerGold()
        {
            m_DBMgr.m_PlayerDB.F_ChangePlayerGold(n_PowerUpNewSpendGold);
        }

        public void F_SendPowerUpCardRequest(string mainCardId, string useCardList, string type, CustomDelegate.AppDelegate nAppDelegate = null)
        {
            if (n_PowerUpCardDelegate == null)
            {
                n_PowerUpCardDelegate = F_GetPowerUpCardRequestData;
            }
            string tmpArgument = "STRENGTHEN&id=" + mainCardId + "&useCards=" + useCardList + "&type=" + type;
            m_NetMgr.F_SendGameRequestAsync(tmpArgument, n_PowerUpCardDelegate, nAppDelegate, false, isShowTxt: true);
        }

        public void F_SendGetNewCardRequest(string mainCardId, string UseId, bool isUseProp = false, bool isUseCash = false, CustomDelegate.AppDelegate nAppDelegate = null)
        {
            if (n_GetNewCardDelegate == null)
            {
                n_GetNewCardDelegate = F_GetNewCardRequestData;
            }
            string tmpArgument = "REBORN&id=" +
                    mainCardId + "&useCards=" +
                    UseId + 
                string.Empty;
            if (isUseProp)
            {
                tmpArgument += "&type=" + 2;
            }
            else
            {
                tmpArgument += "&type=" + 1;
            }
            if (isUseCash)
            {
                tmpArgument += "&isUseCash=1";
            }
            else
            {
                tmpArgument += "&isUseCash=0";
            }
            m_NetMgr.F_SendGameRequestAsync(tmpArgument, n_GetNewCardDelegate, nAppDelegate, false, isShowTxt: true);
        }

      private void F_GetPowerUpCardRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
        { 
            XmlDocument mXmlDoc = new XmlDocument();
            mXmlDoc.XmlResolver = null;
            mXmlDoc.LoadXml(XML);
            XmlNodeList mXmlNode = mXmlDoc.SelectNodes("Data/qh");
            if (mXmlNode.Count > 0)
            {
                foreach (XmlNode mTmp in mXmlNode)
                {
                    n_PowerUpNewLevel = int.Parse(mTmp.Attributes["lv"].Value);
                    n_PowerUpNewExp = int.Parse(mTmp.Attributes["exp"].Value);
                    n_PowerUpNewSpendGold = int.Parse(mTmp.Attributes["gc"].Value);
                }
            }

            if (nAppDelegate != null)
            {
                nAppDelegate();
            }
        }

       
      private void F_GetNewCardRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
        {
            XmlDocument mXmlDoc = new XmlDocument();
            mXmlDoc.XmlResolver = null;
            mXmlDoc.LoadXml(XML);
            XmlNodeList mXmlNode = mXmlDoc.SelectNodes("Data/result");
            if (mXmlNode.Count > 0)
            {
                long tmpOldId = 0;
                long tmpNewId = 0;
                int tmpNewCardGID = 0;
                int tmpLv = 0;
                int tmpCash = 0;
                int tmpType = 0;
                string tmpUseIdList = null;
                int tmpUseNum = 0;
                int tmpSkill = 0;
                int tmpRelife = 0;
                bool tmpIsUse = false;
                foreach (XmlNode mTmp in mXmlNode)
                {
                    tmpOldId = long.Parse(mTmp.Attributes["oldCardGuid"].Value);
                    tmpNewId = long.Parse(mTmp.Attributes["newCardGuid"].Value);
                    tmpNewCardGID = int.Parse(mTmp.Attributes["newCardId"].Value);
                    tmpLv = int.Parse(mTmp.Attributes["lv"].Value);
                    tmpCash = int.Parse(mTmp.Attributes["cash"].Value);
                    tmpType = int.Parse(mTmp.Attributes["type"].Value);
                    tmpUseIdList = mTmp.Attributes["useCardList"].Value;
                    tmpUseNum = int.Parse(mTmp.Attributes["num"].Value);
                    tmpSkill = int.Parse(mTmp.Attributes["buildSkill"].Value);
                    tmpRelife = int.Parse(mTmp.Attributes["reLifeCount"].Value);
                    tmpIsUse = (int.Parse(mTmp.Attributes["isUse"].Value) == 1) ? true : false;
                    long tmpCardName = F_GetHumCardById(tmpOldId).baseInfo.name;
                    if (tmpNewId != -1)
                    {
                        F_DelHasCardById(tmpOldId);
                        F_AddCardInPlayer(tmpNewId, tmpNewCardGID, tmpLv, 0, tmpRelife,tmpSkill,tmpIsUse);
                        n_CardDataDic.Add(tmpNewId.ToString(), string.Empty);
                        if (tmpType == 1)
                        {
                            string[] mIdList = tmpUseIdList.Split(',');
                            for (int i = 0; i < mIdList.Length; i++)
                            {
                                F_DelHasCardById(long.Parse(mIdList[i]));
                            }
                        }
                        else
                        {
                            m_DBMgr.m_PropsDB.F_SetHasPropsNum(80011, tmpUseNum);
                        }
                        int tmpCoin = m_DBMgr.m_PlayerDB.F_getPlayerCash();
                        tmpCash = tmpCash - tmpCoin;
                        m_DBMgr.m_PlayerDB.F_ChangePlayerCash(tmpCash);

                        m_tempNewCardId = tmpNewId;
                        m_tempOldCardNameId = tmpCardName;
                    }
                    else
                    {
                        #if UNITY_EDITOR||UNITY_DEBUG 
                        Debug.Log("转生失败");
                        #endif
                    }
                }
            }
            else
            {
                #if UNITY_EDITOR||UNITY_DEBUG 
                Debug.Log("转生卡牌接口：当前收到空数据包，可能是没有卡牌或者网络有问题");
                #endif
            }

            if (nAppDelegate != null)
            {
                nAppDelegate();
            }
        }

        public void F_ProcessPowerUpNewCardData(int nLevel = 1, int nExp = 1)
        {
            switch (m_DBMgr.m_BagDB.F_GetPowerUpCardData().n_DataType)
            {
                case Bag_TabButtonManager.TabButtonType.PowerUpCard:
                    if (m_DBMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(m_DBMgr.m_BagDB.F_GetPowerUpCardData().n_CardData.baseInfo.id))
                    {
                        n_PowerUpNewCardData = F_GetCardDetailDataForID(m_DBMgr.m_BagDB.F_GetPowerUpCardData().n_CardData.baseInfo.id);
                        n_PowerUpNewCardData.level = nLevel;
                        n_PowerUpNewCardData.Exp = nExp;
                        CountHumCardInfo(n_PowerUpNewCardData);
                    }
                    break;
                case Bag_TabButtonManager.TabButtonType.PowerUpWeapon:
                case Bag_TabButtonManager.TabButtonType.PowerUpArmor:
                case Bag_TabButtonManager.TabButtonType.PowerUpMounts:
                case Bag_TabButtonManager.TabButtonType.PowerUpTreatrue:
                    if (m_DBMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(m_DBMgr.m_BagDB.F_GetPowerUpCardData().n_EquData.baseInfo.id))
                    {
                        n_PowerUpNewEquData = F_GetEquDetailDataForID(
                        m_DBMgr.m_BagDB.F_GetPowerUpCardData().n_EquData.baseInfo.id);
                        n_PowerUpNewEquData.level = nLevel;
                        n_PowerUpNewEquData.Exp = nExp;
                        CountEquCardInfo(n_PowerUpNewEquData);
                    }
                    break;
            }
        }

        public HasHumanCard F_GetPowerUpFinishCardData()
        {
            return n_PowerUpNewCardData;
        }

        public HasEquCard F_GetPowerUpFinishEquData()
        {
            return n_PowerUpNewEquData;
        }
    #endregion

    #region 卡牌转生的相关函数
        public RebirthNewCard F_GetRebirthNewCardData()
        {
            Debug.LogError("_____F_GetRebirthNewCardData");
            return n_RebirthNewCardData;
        }

        public void F_ProcessRebirthNewCardData(int nLevel = 1, int nExp = 1,int nRebirthSkill =  1)
        {
            n_RebirthCardData = F_GetCardDetailDataForID(long.Parse(n_RebirthNewCardData.n_CardID));

            n_RebirthCardData.level = int.Parse(n_RebirthNewCardData.n_CardLevel);

            n_RebirthCardData.Exp = 0;
            n_RebirthCardData.ReincarSkill = int.Parse(n_RebirthNewCardData.n_RebirthSkill);
            n_RebirthCardData.ReLifeTime = int.Parse(n_RebirthNewCardData.n_RebirthCount);
            CountHumCardInfo(n_RebirthCardData);
        }
        public HasHumanCard F_GetProcessRebirthCardData()
        {
            return n_RebirthCardData;
        }

        public void F_SendRebirthRequest(string mainCardId, string UseId, bool isUseProp = false, bool isUseCash = false, CustomDelegate.AppDelegate nAppDelegate = null)
        {
            string tmpArgument = "REBORN&id=" +
                mainCardId + "&useCards=" +
                UseId+
                string.Empty;
            if (isUseProp)
            {
                tmpArgument += "&type=" + 2;
            }
            else
            {
                tmpArgument += "&type=" + 1;
            }
            if (isUseCash)
            {
                tmpArgument += "&isUseCash=1";
            }
            else
            {
                tmpArgument += "&isUseCash=0";
            }
            if (n_RebirthReqDelegate == null)
            {
                n_RebirthReqDelegate = F_GetRebirthCardRequestData;
            }
            if (nAppDelegate != null)
            {
                m_NetMgr.F_SendGameRequestAsync(tmpArgument, n_RebirthReqDelegate, nAppDelegate, false, isShowTxt: true);
            }
            else
            {
                m_NetMgr.F_SendGameRequestAsync(tmpArgument, n_RebirthReqDelegate, null,false, isShowTxt: true);
            }
        }

        void F_GetRebirthCardRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
        {
            
            Debug.Log("转生接口返回数据：" + XML);
            XmlDocument mXmlDoc = new XmlDocument();
            mXmlDoc.XmlResolver = null;
            mXmlDoc.LoadXml(XML);

            XmlNodeList mXmlNode = mXmlDoc.SelectNodes("Data/result");
            if (mXmlNode.Count > 0)
            {
                long tmpOldId = 0;
                long tmpNewId = 0;
                int tmpNewCardGID = 0;
                int tmpLv = 0;
                int tmpCash = 0;
                int tmpType = 0;
                string tmpUseIdList = null;
                int tmpUseNum = 0;
                int tmpSkill = 0;
                int tmpRelife = 0;
                bool tmpIsUse = false;
                foreach (XmlNode mTmp in mXmlNode)
                {
                    tmpOldId = long.Parse(mTmp.Attributes["oldCardGuid"].Value);
                    tmpNewId = long.Parse(mTmp.Attributes["newCardGuid"].Value);
                   
                    tmpNewCardGID = int.Parse(mTmp.Attributes["newCardId"].Value);
                    tmpLv = int.Parse(mTmp.Attributes["lv"].Value);
                    tmpCash = int.Parse(mTmp.Attributes["cash"].Value);
                    tmpType = int.Parse(mTmp.Attributes["type"].Value);
                    tmpUseIdList = mTmp.Attributes["useCardList"].Value;
                    tmpUseNum = int.Parse(mTmp.Attributes["num"].Value);
                    tmpSkill = int.Parse(mTmp.Attributes["buildSkill"].Value);
                    tmpRelife = int.Parse(mTmp.Attributes["reLifeCount"].Value);
                    tmpIsUse = (int.Parse(mTmp.Attributes["isUse"].Value) == 1) ? true : false;

                    n_RebirthNewCardData.n_CardID = mTmp.Attributes["newCardId"].Value;
                    n_RebirthNewCardData.n_CardGID = mTmp.Attributes["newCardGuid"].Value;
                    n_RebirthNewCardData.n_CardLevel = mTmp.Attributes["lv"].Value;
                    n_RebirthNewCardData.n_RebirthSkill = mTmp.Attributes["buildSkill"].Value;
                    n_RebirthNewCardData.n_RebirthCount = mTmp.Attributes["reLifeCount"].Value;
                    if (tmpNewId != -1)
                    {
                        if (tmpType != 1)
                        {
                            m_DBMgr.m_PropsDB.F_SetHasPropsNum(80011, tmpUseNum);
                        }
                        int tmpCoin = m_DBMgr.m_PlayerDB.F_getPlayerCash();
                        tmpCash = tmpCash - tmpCoin;
                        m_DBMgr.m_PlayerDB.F_ChangePlayerCash(tmpCash);

                    }
                    else
                    {
                        #if UNITY_EDITOR||UNITY_DEBUG 
                        Debug.Log("转生失败");
                        #endif
                    }
                }
            }
            else
            {
                #if UNITY_EDITOR||UNITY_DEBUG 
                Debug.Log("转生卡牌接口：当前收到空数据包，可能是没有卡牌或者网络有问题");
                #endif
            }

            if (nAppDelegate != null)
            {
                nAppDelegate();
            }
        }
    #endregion

    #region 卡牌详细数据
        public HasHumanCard F_GetCardDetailDataForID(long nID)
        {
            HasHumanCard tmpCard = null;
            if (n_CardDetailDataDic.ContainsKey(nID))
            {
                tmpCard = n_CardDetailDataDic[nID];
            }
            else
            {

                tmpCard = new HasHumanCard();
                GeneralConfigDB.generalBase tmpBaseData = m_DBMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nID);
                tmpCard.baseInfo = tmpBaseData;
                tmpCard.NeedExp = m_DBMgr.m_ConfigDB.m_GameConfig.F_getLimitGnlExp(tmpCard.level);
                tmpCard.lv_maxAtk = CountCardEndLevelVal(tmpCard.level, tmpCard.baseInfo.maxAtk,  tmpCard.baseInfo.growMaxAtk);
                tmpCard.lv_maxDef = CountCardEndLevelVal(tmpCard.level, tmpCard.baseInfo.maxDef,  tmpCard.baseInfo.growMaxDef);
                tmpCard.lv_minAtk = CountCardEndLevelVal(tmpCard.level, tmpCard.baseInfo.minAtk,  tmpCard.baseInfo.growMinAtk);
                tmpCard.lv_minDef = CountCardEndLevelVal(tmpCard.level, tmpCard.baseInfo.minDef,  tmpCard.baseInfo.growMinDef);

                tmpCard.end_maxAtk = tmpCard.lv_maxAtk + tmpCard.equ_maxAtk + tmpCard.skill_AddAtk;
                tmpCard.end_maxDef = tmpCard.lv_maxDef + tmpCard.equ_maxDef + tmpCard.skill_AddDef;
                tmpCard.end_minAtk = tmpCard.lv_minAtk + tmpCard.equ_minAtk + tmpCard.skill_AddAtk;
                tmpCard.end_minDef = tmpCard.lv_minDef + tmpCard.equ_minDef + tmpCard.skill_AddDef;
                tmpCard.End_Atk = tmpCard.end_minAtk.ToString() + "-" + tmpCard.end_maxAtk.ToString();
                tmpCard.End_Def = tmpCard.end_minDef.ToString() + "-" + tmpCard.end_maxDef.ToString();
                tmpCard.CardName = m_DBMgr.F_GetStrById(tmpBaseData.name);

                SkillConfigDB.SkillData tmpSkillData1 = m_DBMgr.m_ConfigDB.m_skillConfig.F_GetSkillData(tmpBaseData.skill_1);
                SkillConfigDB.SkillData tmpSkillData2 = m_DBMgr.m_ConfigDB.m_skillConfig.F_GetSkillData(tmpBaseData.skill_2);
                SkillConfigDB.SkillData tmpSkillData3 = m_DBMgr.m_ConfigDB.m_skillConfig.F_GetSkillData(tmpBaseData.skill_3);
                SkillConfigDB.SkillData tmpSkillData4 = m_DBMgr.m_ConfigDB.m_skillConfig.F_GetSkillData(tmpBaseData.skill_4);
                SkillConfigDB.SkillData tmpSkillData5 = m_DBMgr.m_ConfigDB.m_skillConfig.F_GetSkillData(tmpBaseData.skill_5);
                SkillConfigDB.SkillData tmpReSkillData = m_DBMgr.m_ConfigDB.m_skillConfig.F_GetSkillData(tmpCard.ReincarSkill);
                if (tmpSkillData1 != null)
                {
                    tmpCard.skill1Name = m_DBMgr.F_GetStrById(tmpSkillData1.m_strDescriptionID);
                }
                if (tmpSkillData2 != null)
                {
                    tmpCard.skill2Name = m_DBMgr.F_GetStrById(tmpSkillData2.m_strDescriptionID);
                }
                if (tmpSkillData3 != null)
                {
                    tmpCard.skill3Name = m_DBMgr.F_GetStrById(tmpSkillData3.m_strDescriptionID);
                }
                if (tmpSkillData4 != null)
                {
                    tmpCard.skill4Name = m_DBMgr.F_GetStrById(tmpSkillData4.m_strDescriptionID);
                }
                if (tmpSkillData5 != null)
                {
                    tmpCard.skill5Name = m_DBMgr.F_GetStrById(tmpSkillData5.m_strDescriptionID);
                }
                if (tmpReSkillData != null)
                {
                    tmpCard.ReSkillName = m_DBMgr.F_GetStrById(tmpReSkillData.m_strDescriptionID);
                }
                n_CardDetailDataDic.Add(nID, tmpCard);
            }
            return tmpCard;
        }

        public HasEquCard F_GetEquDetailDataForID(long nID)
        {
            HasEquCard tmpCard = null;
            if (n_EquDetailDataDic.ContainsKey(nID))
            {
                tmpCard = n_EquDetailDataDic[nID];
            }
            else
            {
                tmpCard = new HasEquCard();
                WeaponConfigDB.EquBase tmpBaseData = m_DBMgr.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(nID);
                if (tmpBaseData == null)
                {
                    Debug.LogWarning("TmpBaseData == Null");
                }
                tmpCard.baseInfo = tmpBaseData;
                tmpCard.NeedExp = m_DBMgr.m_ConfigDB.m_GameConfig.F_getLimitGnlExp(tmpCard.level);
                if (tmpCard.baseInfo.type == (int)EM_ZBStyle.ZuoQi ||
                    tmpCard.baseInfo.type == (int)EM_ZBStyle.FaBao)
                {
                    tmpCard.end_maxAtk = tmpCard.lv_maxAtk = CountCardEndLevelVal(tmpCard.level, tmpCard.baseInfo.maxAtk, tmpCard.baseInfo.growMaxAtk);
                    tmpCard.end_maxDef = tmpCard.lv_maxDef = CountCardEndLevelVal(tmpCard.level, tmpCard.baseInfo.maxDef, tmpCard.baseInfo.growMaxDef);
                    tmpCard.end_minAtk = tmpCard.lv_minAtk = CountCardEndLevelVal(tmpCard.level, tmpCard.baseInfo.minAtk, tmpCard.baseInfo.growMinAtk);
                    tmpCard.end_minDef = tmpCard.lv_minDef = CountCardEndLevelVal(tmpCard.level, tmpCard.baseInfo.minDef, tmpCard.baseInfo.growMinDef);
                    tmpCard.end_AddVal = 0;
                }
                else
                {
                    tmpCard.end_maxAtk = tmpCard.lv_maxAtk = 0;
                    tmpCard.end_maxDef = tmpCard.lv_maxDef = 0;
                    tmpCard.end_minAtk = tmpCard.lv_minAtk = 0;
                    tmpCard.end_minDef = tmpCard.lv_minDef = 0;
                    tmpCard.end_AddVal = tmpCard.baseInfo.AddValue + tmpCard.baseInfo.growValue * tmpCard.level;
                    
                }

                switch (tmpCard.baseInfo.AddType)
                {
                    case EM_EquAddType.addMaxAtk:
                        tmpCard.end_maxAtk = tmpCard.lv_maxAtk + (int)tmpCard.end_AddVal;
                        break;
                    case EM_EquAddType.addMaxDef:
                        tmpCard.end_maxDef = tmpCard.lv_maxDef + (int)tmpCard.end_AddVal;
                        break;
                    case EM_EquAddType.addMinAtk:
                        tmpCard.end_minAtk = tmpCard.lv_minAtk + (int)tmpCard.end_AddVal;
                        break;
                    case EM_EquAddType.addMinDef:
                        tmpCard.end_minDef = tmpCard.lv_minDef + (int)tmpCard.end_AddVal;
                        break;
                }
                tmpCard.End_Atk = tmpCard.end_minAtk.ToString() + "-" + tmpCard.end_maxAtk.ToString();
                tmpCard.End_Def = tmpCard.end_minDef.ToString() + "-" + tmpCard.end_maxDef.ToString();
                tmpCard.CardName = m_DBMgr.F_GetStrById(tmpBaseData.name);
                n_EquDetailDataDic.Add(nID, tmpCard);
            }
            return tmpCard;
        }

        public void F_UpdateOnFormationCardDataForID(long nID = 60001, string nATK_Min = "0", string nATK_Max = "0", string nDEF_Min = "0", string nDEF_Max = "0")
        {
            if (n_CardDetailDataDic.ContainsKey(nID))
            {
                HasHumanCard tmpCard = n_CardDetailDataDic[nID];
                tmpCard.end_maxAtk = int.Parse(nATK_Max);
                tmpCard.end_maxDef = int.Parse(nDEF_Max);
                tmpCard.end_minAtk = int.Parse(nATK_Min);
                tmpCard.end_minDef = int.Parse(nDEF_Min);
                Debug.Log("First" + tmpCard.end_maxAtk);
            }
            HasHumanCard tmp;
            if (n_CardDetailDataDic.TryGetValue(nID, out tmp))
            Debug.Log("End" + tmp.end_maxAtk);
        }
    #endregion

    #region 卡牌数据和一些格式转换
        public override void F_InitData()
        {
            InitHasInfoDB();
            CleanAllHasTable();
             string tmpStr = "delete from hasHumCard;delete from hasEquCard;";
             n_SQLDataDic.Add("QQ", tmpStr);
        }

        public override void F_ReSetData()
        {
            V_IsRealData = false;
            m_HumCardManage.Clear();
            m_EquCardManage.Clear();
            n_beGetCardDataStatus = true;
            n_beGetMonsterDataFinish = false;
            n_beGetEquDataFinish = false;
             n_CardDataDic.Clear();
             n_SQLDataDic.Clear();
        }
        public override void F_GetGameDataFromServer()
        {
            F_SendRequestForBag();
        }
        protected override void CheckAllDataReal()
        {
            if (m_isHumReal && m_isEquReal)
            {
                V_IsRealData = true;
            }
        }

        public void CountHumCardInfo(HasHumanCard CountCard)
        {
            CountCard.NeedExp = m_DBMgr.m_ConfigDB.m_GameConfig.F_getLimitGnlExp(CountCard.level);
            CountCard.lv_maxAtk = CountCardEndLevelVal(CountCard.level, CountCard.baseInfo.maxAtk,  CountCard.baseInfo.growMaxAtk);
            CountCard.lv_maxDef = CountCardEndLevelVal(CountCard.level, CountCard.baseInfo.maxDef,  CountCard.baseInfo.growMaxDef);
            CountCard.lv_minAtk = CountCardEndLevelVal(CountCard.level, CountCard.baseInfo.minAtk,  CountCard.baseInfo.growMinAtk);
            CountCard.lv_minDef = CountCardEndLevelVal(CountCard.level, CountCard.baseInfo.minDef,  CountCard.baseInfo.growMinDef);
            
            CountCard.end_maxAtk = CountCard.lv_maxAtk + CountCard.equ_maxAtk + CountCard.skill_AddAtk;
            CountCard.end_maxDef = CountCard.lv_maxDef + CountCard.equ_maxDef + CountCard.skill_AddDef;
            CountCard.end_minAtk = CountCard.lv_minAtk + CountCard.equ_minAtk + CountCard.skill_AddAtk;
            CountCard.end_minDef = CountCard.lv_minDef + CountCard.equ_minDef + CountCard.skill_AddDef;
            CountCard.End_Atk = CountCard.end_minAtk.ToString() + "-" + CountCard.end_maxAtk.ToString();
            CountCard.End_Def = CountCard.end_minDef.ToString() + "-" + CountCard.end_maxDef.ToString();
            CountCard.CardName = m_DBMgr.F_GetStrById(CountCard.baseInfo.name);
            GeneralConfigDB.generalBase tmp = m_DBMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(CountCard.baseInfo.id);
            SkillConfigDB.SkillData tmpSkillData1 = m_DBMgr.m_ConfigDB.m_skillConfig.F_GetSkillData(tmp.skill_1);
            if (tmpSkillData1 != null && m_DBMgr.F_GetStrById(tmpSkillData1.m_strDescriptionID)!=null)
            {
                CountCard.skill1Name = m_DBMgr.F_GetStrById(tmpSkillData1.m_strDescriptionID);
            }
            SkillConfigDB.SkillData tmpSkillData2 = m_DBMgr.m_ConfigDB.m_skillConfig.F_GetSkillData(tmp.skill_2);
            if (tmpSkillData2 != null &&  m_DBMgr.F_GetStrById(tmpSkillData2.m_strDescriptionID) != null)
            {
                CountCard.skill2Name = m_DBMgr.F_GetStrById(tmpSkillData2.m_strDescriptionID);
            }
            SkillConfigDB.SkillData tmpSkillData3 = m_DBMgr.m_ConfigDB.m_skillConfig.F_GetSkillData(tmp.skill_3);
            if (tmpSkillData3 != null &&  m_DBMgr.F_GetStrById(tmpSkillData3.m_strDescriptionID) != null)
            {
                CountCard.skill3Name = m_DBMgr.F_GetStrById(tmpSkillData3.m_strDescriptionID);
            }
            SkillConfigDB.SkillData tmpSkillData4 = m_DBMgr.m_ConfigDB.m_skillConfig.F_GetSkillData(tmp.skill_4);
            if (tmpSkillData4 != null &&  m_DBMgr.F_GetStrById(tmpSkillData4.m_strDescriptionID)!=null)
            {
                CountCard.skill4Name = m_DBMgr.F_GetStrById(tmpSkillData4.m_strDescriptionID);
            }
            SkillConfigDB.SkillData tmpSkillData5 = m_DBMgr.m_ConfigDB.m_skillConfig.F_GetSkillData(tmp.skill_5);
            if (tmpSkillData5 != null && m_DBMgr.F_GetStrById(tmpSkillData5.m_strDescriptionID)!=null)
            {
                CountCard.skill5Name = m_DBMgr.F_GetStrById(tmpSkillData5.m_strDescriptionID);
            }
            SkillConfigDB.SkillData tmpReSkillData = m_DBMgr.m_ConfigDB.m_skillConfig.F_GetSkillData(CountCard.ReincarSkill);
            if (tmpReSkillData != null &&  m_DBMgr.F_GetStrById(tmpReSkillData.m_strDescriptionID) != null)
            {
                CountCard.ReSkillName = m_DBMgr.F_GetStrById(tmpReSkillData.m_strDescriptionID);
            }
        }

        public void CountEquCardInfo(HasEquCard CountCard)
        {
            CountCard.NeedExp = m_DBMgr.m_ConfigDB.m_GameConfig.F_getLimitGnlExp(CountCard.level);
            if (CountCard.baseInfo.type == (int)EM_ZBStyle.ZuoQi ||
                CountCard.baseInfo.type == (int)EM_ZBStyle.FaBao)
            {
                CountCard.end_maxAtk = CountCard.lv_maxAtk = CountCardEndLevelVal(CountCard.level, CountCard.baseInfo.maxAtk, CountCard.baseInfo.growMaxAtk);
                CountCard.end_maxDef = CountCard.lv_maxDef = CountCardEndLevelVal(CountCard.level, CountCard.baseInfo.maxDef, CountCard.baseInfo.growMaxDef);
                CountCard.end_minAtk = CountCard.lv_minAtk = CountCardEndLevelVal(CountCard.level, CountCard.baseInfo.minAtk, CountCard.baseInfo.growMinAtk);
                CountCard.end_minDef = CountCard.lv_minDef = CountCardEndLevelVal(CountCard.level, CountCard.baseInfo.minDef, CountCard.baseInfo.growMinDef);
                CountCard.end_AddVal = 0;
            }
            else
            {
                CountCard.end_maxAtk = CountCard.lv_maxAtk =  0;
                CountCard.end_maxDef = CountCard.lv_maxDef =  0;
                CountCard.end_minAtk = CountCard.lv_minAtk = 0;
                CountCard.end_minDef = CountCard.lv_minDef =  0;
                CountCard.end_AddVal = CountCard.baseInfo.AddValue + CountCard.baseInfo.growValue * CountCard.level; 
            }
           
            CountCard.CardName = m_DBMgr.F_GetStrById(CountCard.baseInfo.name);
            switch (CountCard.baseInfo.AddType)
            {
                case EM_EquAddType.addMaxAtk:
                    CountCard.end_maxAtk = CountCard.lv_maxAtk + (int)CountCard.end_AddVal;
                    break;
                case EM_EquAddType.addMaxDef:
                    CountCard.end_maxDef = CountCard.lv_maxDef + (int)CountCard.end_AddVal;
                    break;
                case EM_EquAddType.addMinAtk:
                    CountCard.end_minAtk = CountCard.lv_minAtk + (int)CountCard.end_AddVal;
                    break;
                case EM_EquAddType.addMinDef:
                    CountCard.end_minDef = CountCard.lv_minDef + (int)CountCard.end_AddVal;
                    break;
            }
            CountCard.End_Atk = CountCard.end_minAtk.ToString() + "-" + CountCard.end_maxAtk.ToString();
            CountCard.End_Def = CountCard.end_minDef.ToString() + "-" + CountCard.end_maxDef.ToString();
        }

        public bool F_AddSkillNumToCard(int hasCardId, int AllSkillAddAtk = 0,
            int AllSkillAddDef = 0,
            int equAddMinAtk = 0,
            int equAddMaxAtk = 0,
            int equAddMinDef = 0, int equAddMaxDef = 0)
        {
            if (m_HumCardManage.ContainsKey(hasCardId))
            {
                m_HumCardManage[hasCardId].equ_maxAtk = equAddMaxAtk;
                m_HumCardManage[hasCardId].equ_minAtk = equAddMinAtk;
                m_HumCardManage[hasCardId].equ_maxDef = equAddMaxDef;
                m_HumCardManage[hasCardId].equ_minDef = equAddMinDef;
                m_HumCardManage[hasCardId].skill_AddAtk = AllSkillAddAtk;
                m_HumCardManage[hasCardId].skill_AddDef = AllSkillAddDef;
                CountHumCardInfo(m_HumCardManage[hasCardId]);
                  return true;
            }
            return false;
        }

        public int F_GetHasCardNum()
        {
            return m_HumCardManage.Count + m_EquCardManage.Count;
        }

        public void F_SetCardLvAndExp(long hasCardId, int exp, int lv)
        {
            if (F_IdIsHumCard(hasCardId))
            {
                HasHumanCard tmpCard = F_GetHumCardById(hasCardId);
                if (tmpCard != null)
                {
                    m_tempLvUp = tmpCard.level;
                    m_oldMinLvAtk = tmpCard.lv_minAtk;
                    m_oldMaxLvAtk = tmpCard.lv_maxAtk;
                    m_oldMinLvDef = tmpCard.lv_minDef;
                    m_oldMaxLvDef = tmpCard.lv_maxDef;
                    tmpCard.level = lv;
                    tmpCard.Exp = exp;
                    CountHumCardInfo(tmpCard);
                }
            }
            else if (F_IdIsEquCard(hasCardId))
            {
                HasEquCard tmpCard = F_GetEquCardById(hasCardId);
                if (tmpCard != null)
                {
                    m_tempLvUp = tmpCard.level;
                    m_oldMinLvAtk = tmpCard.lv_minAtk;
                    m_oldMaxLvAtk = tmpCard.lv_maxAtk;
                    m_oldMinLvDef = tmpCard.lv_minDef;
                    m_oldMaxLvDef = tmpCard.lv_maxDef;
                    tmpCard.level = lv;
                    tmpCard.Exp = exp;
                    CountEquCardInfo(tmpCard);
                }
            }
        }
        /// <summary>
        /// 返回指定表中的卡在背包中的数量
        /// </summary>
        public int F_GetHumCardNum(string sql = "")
        {
            if (sql != string.Empty)
            {
                string tmpSql = "select count(hasid) as num from hasHumCard where ";
                tmpSql += sql;
                SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpSql);
                int tmpNum = -1;
                while (tmpData.Read())
                {
                    tmpNum = tmpData.GetInt32(tmpData.GetOrdinal("num"));
                }
                tmpData.Close();
                return tmpNum;
            }
            else
            {
                return m_HumCardManage.Count;
            }
        }

        public int F_GetLvMaxGreatThanStartCardNum(int start = 3 , string selStr = "")
        {
            string tmpSql = "SELECT count(hasId) as hasId FROM hasHumCard where  lv = start * 10 and start >= " + start;
            if (selStr != string.Empty)
            {
                tmpSql += " and " + selStr;
            }
            SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpSql);
            int tmpNum = -1;
            while (tmpData.Read())
            {
                tmpNum = tmpData.GetInt32(tmpData.GetOrdinal("hasId"));
            }
            tmpData.Close();
            return tmpNum;
        }
        
        /// <summary>
        /// 获取指定表的 指定下标的 type = "卡片" 的 Id的数据
        /// </summary>
        public HasHumanCard F_GetHumCardByIndex(int index,string selSql = "")
        {
            if (index < F_GetHumCardNum(string.Empty))
            {
                long tmpId = SelectTableForRequire(EM_HasItemTable.CardTable, index, -1, -1, -1,selSql);
                if (m_HumCardManage.ContainsKey(tmpId))
                {
                    return m_HumCardManage[tmpId];
                }
            }
            return null;
        }

        public HasHumanCard F_GetLvMaxStartHumCardByIndex(int index, int start = 3, string selStr = "")
        {
            if (index < F_GetHumCardNum(string.Empty))
            {
                long tmpId = SelectTableForGreaterThanStart(EM_HasItemTable.CardTable, index,start,true, selStr);
                if (m_HumCardManage.ContainsKey(tmpId))
                {
                    return m_HumCardManage[tmpId];
                }
            }
            return null;
        }

        public bool F_IdIsHumCard(long cardId)
        {
            if (m_HumCardManage.ContainsKey(cardId))
            {
                return true;
            }
            return false;
        }

        public HasHumanCard F_GetHumCardById(long cardId)
        {
            if (m_HumCardManage.ContainsKey(cardId))
            {
                return m_HumCardManage[cardId];
            }
            return null;
        }

        /// <summary>
        /// 根据传过来的主卡id计算用于转生的相同卡片的数量
        /// </summary>
        public int F_GetSameHumCardNumForZS(long mainCardId, string selStr = "")
        {
            int tmpNum = 0;
            if (m_HumCardManage.ContainsKey(mainCardId))
            {
                  string sqlStr = "SELECT count(hasId) as hasId FROM hasHumCard where isUse = 0 and start >= 3 and hasId != " + mainCardId + " and reLife = 0 and grp = " + m_HumCardManage[mainCardId].baseInfo.groupId;
                if (selStr != string.Empty)
                {
                    sqlStr = sqlStr + " and " + selStr;
                }
                SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlStr);
                while (tmpData.Read())
                {
                    tmpNum = tmpData.GetInt32(tmpData.GetOrdinal("hasId"));
                }
                tmpData.Close();
                return tmpNum;
            }
            return tmpNum;
        }

        public HasHumanCard F_GetSameHumCardForZS(int index,long mainCardId, string selStr = "")
        {
            if (m_HumCardManage.ContainsKey(mainCardId))
            {
                long tmpId = SelectTableForZSSameCard(EM_HasItemTable.CardTable, index, m_HumCardManage[mainCardId].baseInfo.groupId, mainCardId,selStr);
                if (m_HumCardManage.ContainsKey(tmpId))
                {
                    return m_HumCardManage[tmpId];
                }
            }
            return null;
        }


        public int F_GetCanUseCardNumForQH(long mainCardId,string selStr = "")
        {
            int tmpNum = 0;
            if (m_HumCardManage.ContainsKey(mainCardId))
            {
                string sqlStr = "SELECT count(hasId) as hasId FROM hasHumCard where isUse = 0 and hasId != " + mainCardId;
                if (selStr != string.Empty)
                {
                    sqlStr = sqlStr + " and " + selStr;
                }
                SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlStr);
                while (tmpData.Read())
                {
                    tmpNum = tmpData.GetInt32(tmpData.GetOrdinal("hasId"));
                }
                tmpData.Close();
                return tmpNum;
            }
            return tmpNum;
        }

        public HasHumanCard F_GetCanUseHumCardForQH(int index,long mainCardId, string selStr = "")
        {
            if (m_HumCardManage.ContainsKey(mainCardId))
            {
                long tmpId = SelectTableForQHCanUseCard(EM_HasItemTable.CardTable, index, mainCardId, EM_ZBStyle.WuQi, selStr);
                if (m_HumCardManage.ContainsKey(tmpId))
                {
                    return m_HumCardManage[tmpId];
                }
            }
            return null;
        }

        public void UpdateHumanBattle(long hasHumanId, int EndMaxAtk, int EndMinAtk, int EndMaxDef, int EndMinDef)
        {
            HasHumanCard tmpCard = F_GetHumCardById(hasHumanId);
            if (tmpCard != null)
            {
                tmpCard.end_maxAtk = EndMaxAtk;
                tmpCard.end_maxDef = EndMaxDef;
                tmpCard.end_minAtk = EndMinAtk;
                tmpCard.end_minDef = EndMinDef;
                UpdateHasInfoInTable(tmpCard.id,
                    -1,
                    tmpCard.end_maxAtk,
                    tmpCard.end_maxDef,
                    true);
            }
            else
            {
                Debug.Log("没有找到战阵上的卡片，has_id为：" + hasHumanId);
            }
        }

        public void ResetHumanBattle(long hasHumanId)
        {
            HasHumanCard tmpCard = F_GetHumCardById(hasHumanId);
            CountHumCardInfo(tmpCard);
            UpdateHasInfoInTable(tmpCard.id,
                    -1,
                    tmpCard.end_maxAtk,
                    tmpCard.end_maxDef,
                    false);
        }

        public int F_GetEquCardNum(EM_ZBStyle ZhuangBei, string orderSql = "")
        {
            string tmpSql = "select count(*) as num from hasEquCard where type=";
            tmpSql += (int)ZhuangBei;
            if (orderSql != string.Empty)
            {
                tmpSql += " and " + orderSql;
            }
            SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpSql);
            int tmpNum = 0;
            while (tmpData.Read())
            {
                tmpNum = tmpData.GetInt32(tmpData.GetOrdinal("num"));
            }
            tmpData.Close();
            return tmpNum;
        }

        public HasEquCard F_GetEquCardByIndex(int index, EM_ZBStyle type, string sqlStr = "")
        {
            long tmpId = SelectTableForRequire(EM_HasItemTable.EquTable, index, -1, -1, (int)type, sqlStr);
            if (m_EquCardManage.ContainsKey(tmpId))
            {
                return m_EquCardManage[tmpId];
            }
            return null;
        }

        public bool F_IdIsEquCard(long cardId)
        {
            if (m_EquCardManage.ContainsKey(cardId))
            {
                return true;
            }
            return false;
        }

        public HasEquCard F_GetEquCardById(long CardId)
        {
            if (m_EquCardManage.ContainsKey(CardId))
            {
                return m_EquCardManage[CardId];
            }
            return null;
        }

        /// <summary>
        /// 根据传过来的装备类型以及指定卡片的ID计算出此类型的所有卡片数
        /// </summary>
        public int F_GetCanUseEquCardNumForQH(long mainEquId ,EM_ZBStyle equStyle,string selStr = "")
        {
            int tmpNum = 0;
            if (m_EquCardManage.ContainsKey(mainEquId))
            {
                string sqlStr = "SELECT count(hasId) as hasId FROM hasEquCard where isUse = 0 and hasId != "
                    + mainEquId + " and type = " + (int)equStyle;
                if (selStr != string.Empty)
                {
                    sqlStr = sqlStr + " and " + selStr;
                }
                SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlStr);
                while (tmpData.Read())
                {
                    tmpNum = tmpData.GetInt32(tmpData.GetOrdinal("hasId"));
                }
                tmpData.Close();
                return tmpNum;
            }
            return tmpNum;
        }

        public HasEquCard F_GetCanUseEquCardForQH(int index,long mainEquId, EM_ZBStyle equStyle, string selStr = "")
        {
            if (m_EquCardManage.ContainsKey(mainEquId))
            {
                long tmpId = SelectTableForQHCanUseCard(EM_HasItemTable.EquTable, index,
                    mainEquId,
                    equStyle,
                    selStr);
                if (m_EquCardManage.ContainsKey(tmpId))
                {
                    return m_EquCardManage[tmpId];
                }
            }
            return null;
        }

        public int F_GetSameEquCount(int equBaseId)
        {
            int tmpNum = 0;
            string sqlStr = "SELECT count(hasId) as hasId FROM hasEquCard where baseId = " + equBaseId;
            SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlStr);
            while (tmpData.Read())
            {
                tmpNum = tmpData.GetInt32(tmpData.GetOrdinal("hasId"));
            }
            tmpData.Close();
            return tmpNum;
        }

        public bool F_DelHasCardById(long hasCardId)
        {
            if (m_HumCardManage.ContainsKey(hasCardId))
            {
                DelCardInfoInTable(EM_HasItemTable.CardTable, hasCardId);
                return m_HumCardManage.Remove(hasCardId);
            }
            else if (m_EquCardManage.ContainsKey(hasCardId))
            {
                DelCardInfoInTable(EM_HasItemTable.EquTable, hasCardId);
                return m_EquCardManage.Remove(hasCardId);
            }
            return false;
        }

        public bool F_AddCardInPlayer(long id, int baseCardId, int lv, int exp,int relifeTime = 0,int zsskill = -1,bool isUse = false)
        {
            if (m_DBMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(baseCardId))
            {
                HasHumanCard tmpCard = new HasHumanCard();
                tmpCard.id = id;
                tmpCard.level = lv;
                tmpCard.Exp = exp;
                tmpCard.ReincarSkill = zsskill;
                tmpCard.ReLifeTime = relifeTime;
                tmpCard.isUse = isUse;
                tmpCard.baseInfo = m_DBMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(baseCardId);
                CountHumCardInfo(tmpCard);
                if (!m_HumCardManage.ContainsKey(tmpCard.id))
                {
                    m_HumCardManage.Add(tmpCard.id, tmpCard);
                    AddInfoInTable(EM_HasItemTable.CardTable,
                        tmpCard.id,
                        tmpCard.baseInfo.start,
                        tmpCard.level,
                        tmpCard.baseInfo.type,
                        tmpCard.baseInfo.groupId,
                        tmpCard.ReLifeTime,
                        tmpCard.baseInfo.id,
                        tmpCard.end_maxAtk,
                        tmpCard.end_maxDef,
                        tmpCard.isUse);
                    return true;
                }
            }
            else if (m_DBMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(baseCardId))
            {
                HasEquCard tmpCard = new HasEquCard();
                tmpCard.id = id;
                tmpCard.level = lv;
                tmpCard.Exp = exp;
                tmpCard.isUse = isUse;
                tmpCard.baseInfo = m_DBMgr.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(baseCardId);
                if (tmpCard.baseInfo != null)
                {
                    CountEquCardInfo(tmpCard);
                    if (!m_EquCardManage.ContainsKey(tmpCard.id))
                    {
                        m_EquCardManage.Add(tmpCard.id, tmpCard);
                        AddInfoInTable(EM_HasItemTable.EquTable,
                            tmpCard.id,
                            tmpCard.baseInfo.start,
                            tmpCard.level,
                            tmpCard.baseInfo.type,
                            -1,
                            0,
                            tmpCard.baseInfo.id,
                            tmpCard.end_maxAtk,
                            tmpCard.end_maxDef,
                            tmpCard.isUse);
                        return true;
                    }
                }
            }
            return false;
        }

        public bool F_CardQingHua(string mainCardId, string useCardList, string type)
        {
            string tmpArgument = "STRENGTHEN&id=" + mainCardId + "&useCards=" + useCardList + "&type=" + type;
           string gNState = m_NetMgr.F_SendGameRequest(tmpArgument);
           return Recv_CardQH(gNState);   
        }

        private bool Recv_CardQH(string xml)
        {
            XmlDocument mXmlDoc = new XmlDocument();
            mXmlDoc.XmlResolver = null;
            mXmlDoc.LoadXml(xml);
            XmlNodeList mXmlNode = mXmlDoc.SelectNodes("Data/qh");
            if (mXmlNode.Count > 0)
            {
                int tmpLv = 0;
                int tmpExp = 0;
                long tmpId = 0;
                int tmpGold = 0;
                string tmpDestoryCardList = string.Empty;
                foreach (XmlNode mTmp in mXmlNode)
                {
                    tmpLv = int.Parse(mTmp.Attributes["lv"].Value);
                    tmpExp = int.Parse(mTmp.Attributes["exp"].Value);
                    tmpId = long.Parse(mTmp.Attributes["card"].Value);

                    if (tmpLv != -1 && tmpExp != -1 && tmpId != -1)
                    {
                        m_tempCardId = tmpId;
                        F_SetCardLvAndExp(tmpId, tmpExp, tmpLv);
                        tmpDestoryCardList = mTmp.Attributes["c"].Value;
                        string[] mDestoryCardList = tmpDestoryCardList.Split(',');
                        for (int i = 0; i < mDestoryCardList.Length; i++)
                        {
                            F_DelHasCardById(long.Parse(mDestoryCardList[i]));
                        }
                        tmpGold = int.Parse(mTmp.Attributes["gc"].Value);
                        m_DBMgr.m_PlayerDB.F_ChangePlayerGold(tmpGold);

                        bool tmpIsUse = false;
                        if (F_IdIsHumCard(tmpId))
                        {
                            HasHumanCard tmpCard = F_GetHumCardById(tmpId);
                            tmpIsUse = tmpCard.isUse;
                        }
                        else
                        {
                            HasEquCard tmpCard = F_GetEquCardById(tmpId);
                            tmpIsUse = tmpCard.isUse;
                        }
                        UpdateHasInfoInTable(tmpId, tmpLv, -1, -1, tmpIsUse);
                        m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.Task_Action, 220, null);
                        return true;
                    }
                    else
                    {
                        #if UNITY_EDITOR||UNITY_DEBUG 
                        Debug.Log("强化失败");
                        #endif
                        return false;
                    }
                }
            }
            else
            {
                #if UNITY_EDITOR||UNITY_DEBUG 
                Debug.Log("强化卡牌接口：当前收到空数据包，可能是没有卡牌或者网络有问题");
                #endif
                return false;
            }
            return false;
        }

        public bool F_CardZhuanSheng(string mainCardId, string UseId, bool isUseProp = false, bool isUseCash = false)
        {
            string tmpArgument = "REBORN&id=" +
                mainCardId + "&useCards=" +
                      UseId + 
                      string.Empty;
            if (isUseProp)
            {
                tmpArgument += "&type=" + 2;
            }
            else
            {
                tmpArgument += "&type=" + 1;
            }
            if (isUseCash)
            {
                tmpArgument += "&isUseCash=1";
            }
            else
            {
                tmpArgument += "&isUseCash=0";
            }
            string gNState = m_NetMgr.F_SendGameRequest(tmpArgument);
            return Recv_CardZS(gNState);   
        }

        private bool Recv_CardZS(string xml)
        {
            XmlDocument mXmlDoc = new XmlDocument();
            mXmlDoc.XmlResolver = null;
            mXmlDoc.LoadXml(xml);
            XmlNodeList mXmlNode = mXmlDoc.SelectNodes("Data/result");
            if (mXmlNode.Count > 0)
            {
                long tmpOldId = 0;
                long tmpNewId = 0;
                int tmpNewCardGID = 0;
                int tmpLv = 0;
                int tmpCash = 0;
                int tmpType = 0;
                string tmpUseIdList = null;
                int tmpUseNum = 0;
                int tmpSkill = 0;
                int tmpRelife = 0;
                bool tmpIsUse = false;
                foreach (XmlNode mTmp in mXmlNode)
                {
                    tmpOldId = long.Parse(mTmp.Attributes["oldCardGuid"].Value);
                    tmpNewId = long.Parse(mTmp.Attributes["newCardGuid"].Value);
                    tmpNewCardGID = int.Parse(mTmp.Attributes["newCardId"].Value);
                    tmpLv = int.Parse(mTmp.Attributes["lv"].Value);
                    tmpCash = int.Parse(mTmp.Attributes["cash"].Value);
                    tmpType = int.Parse(mTmp.Attributes["type"].Value);
                    tmpUseIdList = mTmp.Attributes["useCardList"].Value;
                    tmpUseNum = int.Parse(mTmp.Attributes["num"].Value);
                    tmpSkill = int.Parse(mTmp.Attributes["buildSkill"].Value);
                    tmpRelife = int.Parse(mTmp.Attributes["reLifeCount"].Value);
                    tmpIsUse = (int.Parse(mTmp.Attributes["isUse"].Value) == 1) ? true : false;
                    long tmpCardName = F_GetHumCardById(tmpOldId).baseInfo.name;
                    if (tmpNewId != -1)
                    {
                        F_DelHasCardById(tmpOldId);
                        F_AddCardInPlayer(tmpNewId, tmpNewCardGID, tmpLv, 0, tmpRelife, tmpSkill, tmpIsUse);
                        n_CardDataDic.Add(tmpNewId.ToString(), string.Empty);
                        if (tmpType == 1)
                        {
                            string[] mIdList = tmpUseIdList.Split(',');
                            for (int i = 0; i < mIdList.Length; i++)
                            {
                                F_DelHasCardById(long.Parse(mIdList[i]));
                            }
                        }
                        else
                        {
                            m_DBMgr.m_PropsDB.F_SetHasPropsNum(80011, tmpUseNum);
                        }
                        int tmpCoin = m_DBMgr.m_PlayerDB.F_getPlayerCash();
                        tmpCash = tmpCash - tmpCoin;
                        m_DBMgr.m_PlayerDB.F_ChangePlayerCash(tmpCash);
                        m_tempNewCardId = tmpNewId;
                        m_tempOldCardNameId = tmpCardName;
                        return true;
                    }
                    else
                    {
                        #if UNITY_EDITOR||UNITY_DEBUG 
                        Debug.Log("转生失败");
                        #endif
                        return false;
                    }
                }
            }
            else
            {
                #if UNITY_EDITOR||UNITY_DEBUG 
                Debug.Log("转生卡牌接口：当前收到空数据包，可能是没有卡牌或者网络有问题");
                #endif
                return false;
            }
            return false;
        }

        public bool F_UpdateCardInPlayer(long id, int baseCardId, int lv, int exp,int relifeTime = 0,int zsskill = -1,bool isUse = false)
        {

            if (m_DBMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(baseCardId))
            {
                if (F_GetHumCardById(id) != null)
                {
                    HasHumanCard tmpCard = F_GetHumCardById(id);
                    tmpCard.id = id;
                    tmpCard.level = lv;
                    tmpCard.Exp = exp;
                    tmpCard.ReincarSkill = zsskill;
                    tmpCard.ReLifeTime = relifeTime;
                    tmpCard.isUse = isUse;
                    CountHumCardInfo(tmpCard);
                    return true;
                }
            }
            else 
            if (m_DBMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(baseCardId))
             {
                 if (F_GetEquCardById(id) != null)
                 {
                     HasEquCard tmpCard = F_GetEquCardById(id);
                     tmpCard.id = id;
                     tmpCard.level = lv;
                     tmpCard.Exp = exp;
                     tmpCard.isUse = isUse;
                     if (tmpCard.baseInfo != null)
                     {
                         CountEquCardInfo(tmpCard);
                     }
                     return true;
                 }
             }
            return false;
        }

        /// <summary>
        /// 计算卡牌达到现有等级的数值
        /// </summary>
        private int CountCardEndLevelVal(int lv, int baseVal, float growVal)
        {

            #region 开始数据

            float tmpVal = (baseVal * growVal);

            int endVal = (int)(Math.Ceiling(Math.Ceiling(tmpVal) * 1.08));
            CardUpgradeInfo info1 = new CardUpgradeInfo(1, baseVal, growVal, endVal);
            CardUpgradeInfo info2 = new CardUpgradeInfo(info1);
            #endregion

            #region 计算整个升级数据
            for (int i = 2; i <= lv; i++)
            {
                info1.setLevel(i);
                info1.setAddRate(growVal);
                endVal = (int)(Math.Ceiling((info2.getAddValue() * 1.08)));
                info1.setAddValue(endVal);
                info1.setBaseValue(info2.getValue());
                info2.clone(info1);
            }
            #endregion

            int CardLvAtk = baseVal + (int)((lv - 1) * growVal);

            return CardLvAtk;
        }

        #region 有关战斗需求表的相关函数（卡牌表和装备表）
            void InitHasInfoDB()
            {
                if (!m_DBMgr.m_SQLBaseHandle.isTableExist("hasHumCard"))
                {
                    CreateTable(EM_HasItemTable.CardTable);
                }
                if (!m_DBMgr.m_SQLBaseHandle.isTableExist("hasEquCard"))
                {
                    CreateTable(EM_HasItemTable.EquTable);
                }
            }

            void CreateTable(EM_HasItemTable tableType)
            {
                string tmpStr = string.Empty;
                switch (tableType)
                {
                    case EM_HasItemTable.CardTable:
                        tmpStr = "CREATE TABLE hasHumCard (hasId long, start int, lv int,type int,grp int,reLife int,baseId int,maxAtk int,maxDef int,isUse int)";
                        break;
                    case EM_HasItemTable.EquTable:
                        tmpStr = "CREATE TABLE hasEquCard (hasId long, start int, lv int,type int,grp int,reLife int,baseId int,maxAtk int,maxDef int,isUse int)";
                        break;
                }
                m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
            }

            void CleanAllHasTable()
            {
            }

            void AddInfoInTable(EM_HasItemTable tableType, long hasId, int start, int lv, int type, int grp, int relifeNum, int baseId, int maxAtk, int maxDef, bool isUse)
            {
                int tmpIsUse = 0;
                string tmpStr = "INSERT INTO ";
                switch (tableType)
                {
                    case EM_HasItemTable.CardTable:
                        tmpStr += "hasHumCard";
                        break;
                    case EM_HasItemTable.EquTable:
                        tmpStr += "hasEquCard";
                        break;
                }

                if (isUse)
                {
                    tmpIsUse = 1;
                }

                tmpStr += " (hasId,start,lv,type,grp,reLife,baseId,maxAtk,maxDef,isUse) VALUES (" +
                    hasId.ToString() + "," +
                    start.ToString() + "," +
                    lv.ToString() + "," +
                    type.ToString() + "," +
                    grp.ToString() + "," +
                    relifeNum.ToString() + "," +
                    baseId.ToString() + "," +
                    maxAtk.ToString() + "," +
                    maxDef.ToString() + "," +
                    tmpIsUse.ToString() + ")";
                m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
            }

            void UpdateHasInfoInTable(long hasId, int lv, int maxAtk = -1, int maxDef = -1, bool isUse = false)
            {
                string tmpStr = "UPDATE hasHumCard set";
                string tmpEquStr = "UPDATE hasEquCard set";
                int tmpIsUse = 0;
                if (isUse)
                {
                    tmpIsUse = 1;
                }

                bool tmpAddStatus = false;
                if (lv != -1)
                {
                    tmpStr += " lv = " + lv;
                    tmpEquStr += " lv = " + lv;
                    tmpAddStatus = true;
                }
                if (maxAtk != -1)
                {
                    if (tmpAddStatus)
                    {
                        tmpStr += " ,";
                        tmpEquStr += " ,";
                    }
                    tmpStr += " maxAtk = " + maxAtk;
                    tmpEquStr += " maxAtk = " + maxAtk;
                    tmpAddStatus = true;
                }
                if (maxDef != -1)
                {
                    if (tmpAddStatus)
                    {
                        tmpStr += " ,";
                        tmpEquStr += " ,";
                    }
                    tmpStr += " maxDef = " + maxDef;
                    tmpEquStr += " maxDef = " + maxDef;
                    tmpAddStatus = true;
                }
                if (tmpAddStatus)
                {
                    tmpStr += " ,";
                    tmpEquStr += " ,";
                }
                tmpStr += " isUse = " + tmpIsUse;
                tmpEquStr += " isUse = " + tmpIsUse;
                if (tmpAddStatus)
                {
                    tmpStr = tmpStr + " where hasId=" + hasId;
                    tmpEquStr = tmpEquStr + " where hasId=" + hasId;
                    if (n_SQLDataDic.ContainsKey("1"))
                    {
                        tmpStr = n_SQLDataDic["1"] + ";" + tmpStr;
                        n_SQLDataDic.Remove("1");
                    }
                    if (n_SQLDataDic.ContainsKey("2"))
                    {
                        tmpEquStr = n_SQLDataDic["2"] + ";" + tmpEquStr;
                        n_SQLDataDic.Remove("2");
                    }
                    n_SQLDataDic.Add("1", tmpStr);
                    n_SQLDataDic.Add("2", tmpEquStr);
                }
            }

            private long SelectTableForRequire(EM_HasItemTable tableType, int index, int start = -1, int lv = -1, int type = -1, string seachSql = "")
            {
                string tmpStr = "SELECT hasId FROM ";
                switch (tableType)
                {
                    case EM_HasItemTable.CardTable:
                        tmpStr += "hasHumCard";
                        break;
                    case EM_HasItemTable.EquTable:
                        tmpStr += "hasEquCard";
                        break;
                }
                if (start != -1 || lv != -1 || type != -1 || seachSql != string.Empty)
                {
                    bool tmpSqlCond = false;
                    tmpStr = tmpStr + " where ";
                    if (start != -1)
                    {
                        tmpStr = tmpStr + " start = " + start.ToString();
                        tmpSqlCond = true;
                    }

                    if (lv != -1)
                    {
                        if (tmpSqlCond)
                        {
                            tmpStr += " and ";
                        }
                        tmpStr = tmpStr + " lv = " + lv.ToString();
                        tmpSqlCond = true;
                    }

                    if (type != -1)
                    {
                        if (tmpSqlCond)
                        {
                            tmpStr += " and ";
                        }
                        tmpStr = tmpStr + " type = " + type.ToString();
                        tmpSqlCond = true;
                    }
                    if (seachSql != string.Empty)
                    {
                        if (tmpSqlCond)
                        {
                            tmpStr += " and ";
                        }
                        tmpStr += seachSql;
                        tmpSqlCond = true;
                    }
                }
                else
                {
                    tmpStr += " order by start desc";
                }
                tmpStr = tmpStr + " LIMIT " + index.ToString() + ", 1";
                SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
                long tmpNum = -1;
                while (tmpData.Read())
                {
                    tmpNum = tmpData.GetInt64(tmpData.GetOrdinal("hasId"));
                }
                tmpData.Close();
                return tmpNum;
            }

            private long SelectTableForGreaterThanStart(EM_HasItemTable tableType, int index,int start, bool IsLvMax = true,string selSql = "")
            {
                string tmpStr = "SELECT hasId FROM ";
                switch (tableType)
                {
                    case EM_HasItemTable.CardTable:
                        tmpStr += "hasHumCard";
                        break;
                    case EM_HasItemTable.EquTable:
                        tmpStr += "hasEquCard";
                        break;
                }
                
                tmpStr = tmpStr + " where ";
                if (IsLvMax)
                {
                    tmpStr = tmpStr + "lv = start * 10 and ";
                }
                if (start > 0 && start < 6)
                {
                    tmpStr = tmpStr + " start >= " + start.ToString();
                }
                if (selSql != string.Empty)
                {
                    tmpStr = tmpStr + " and " + selSql;
                }
                tmpStr = tmpStr + " LIMIT " + index.ToString() + ", 1";
                SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
                long tmpNum = -1;
                while (tmpData.Read())
                {
                    tmpNum = tmpData.GetInt64(tmpData.GetOrdinal("hasId"));
                }
                tmpData.Close();
                return tmpNum;
            }

            private long SelectTableForZSSameCard(EM_HasItemTable tableType,int index,int grp, long mainCardId,string selSql = "")
            {
                string tmpStr = "SELECT hasId FROM ";
                switch (tableType)
                {
                    case EM_HasItemTable.CardTable:
                        tmpStr += "hasHumCard";
                        break;
                    case EM_HasItemTable.EquTable:
                        tmpStr += "hasEquCard";
                        break;
                }

                tmpStr += " where isUse = 0 and start >= 3 and  reLife = 0 and hasId !=" + mainCardId + " and grp = " + grp;
                if (selSql != string.Empty)
                {
                    tmpStr = tmpStr + " and " + selSql;
                }
                tmpStr = tmpStr + " LIMIT " + index.ToString() + ", 1";
                SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
                long tmpNum = -1;
                while (tmpData.Read())
                {
                    tmpNum = tmpData.GetInt64(tmpData.GetOrdinal("hasId"));
                }
                tmpData.Close();
                return tmpNum;
            }

            private long SelectTableForQHCanUseCard(
                EM_HasItemTable tableType, 
                int index, long mainCard, 
                EM_ZBStyle equStyle = EM_ZBStyle.WuQi, 
                string selSql = "")
            {
                string tmpStr = "SELECT hasId FROM ";
                switch (tableType)
                {
                    case EM_HasItemTable.CardTable:
                        tmpStr += "hasHumCard";
                        break;
                    case EM_HasItemTable.EquTable:
                        tmpStr += "hasEquCard";
                        break;
                }
                tmpStr += " where isUse = 0 and hasId != " + mainCard;
                if (tableType == EM_HasItemTable.EquTable)
                {
                    tmpStr += " and type=" + (int)equStyle;
                }
                if (selSql != string.Empty)
                {
                    tmpStr = tmpStr + " and " + selSql;
                }
                tmpStr = tmpStr + " LIMIT " + index.ToString() + ", 1";
                SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
                long tmpNum = -1;
                while (tmpData.Read())
                {
                    tmpNum = tmpData.GetInt64(tmpData.GetOrdinal("hasId"));
                }
                tmpData.Close();
                return tmpNum;
            }

            private void DelCardInfoInTable(EM_HasItemTable tableType, long hasid)
            {
                string tmpStr = "delete from ";
                switch (tableType)
                {
                    case EM_HasItemTable.CardTable:
                        tmpStr = tmpStr + "hasHumCard where hasId=" + hasid.ToString();
                        break;
                    case EM_HasItemTable.EquTable:
                        tmpStr = tmpStr + "hasEquCard where hasId=" + hasid.ToString();
                        break;
                }
                m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
            }

            /// <summary>
            /// 获取每种卡片的数量
            /// </summary>
            /// <param name="tableType">卡牌类型，人物，装备</param>
            /// <param name="configId">卡片的configId</param>
         public int F_GetHasCardNumOfConfigId(EM_HasItemTable tableType,int configId)
         {
             string tmpStr = "SELECT count(hasId) as has FROM ";
             switch (tableType)
             {
                 case EM_HasItemTable.CardTable:
                     tmpStr += "hasHumCard";
                     break;
                 case EM_HasItemTable.EquTable:
                     tmpStr += "hasEquCard";
                     break;
             }
             tmpStr = tmpStr + " where baseId=" + configId;
             SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
             int tmpNum = -1;
             while (tmpData.Read())
             {
                 tmpNum = tmpData.GetInt32(tmpData.GetOrdinal("has"));
             }
             tmpData.Close();
             return tmpNum;
         }

         private static string EscapeSqlText(string text)
         {
             if (text == null)
             {
                 return string.Empty;
             }
             return text.Replace("'", "''");
         }

         public int F_GetCardIdOfPicName(string picName)
         {
             string tmpStr = "select id from generalDB where pic='" + EscapeSqlText(picName) + "' Limit 0,1";
             SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
             int tmpId = -1;
             while (tmpData.Read())
             {
                 tmpId = tmpData.GetInt32(tmpData.GetOrdinal("id"));
             }
             tmpData.Close();
             if (tmpId == -1)
             {
                 tmpStr = "select id from equDB where pic='" + EscapeSqlText(picName) + "' Limit 0,1";
                 tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
                 while (tmpData.Read())
                 {
                     tmpId = tmpData.GetInt32(tmpData.GetOrdinal("id"));
                 }
                 tmpData.Close();
             }
             return tmpId;
         }

         public long F_GetZSNewCardId()
         {
             return m_tempNewCardId;
         }

         public void F_ShowHumanCardLvUpAlert()
         {
             bool tmpIsLvUp = false;
             if (F_IdIsHumCard(m_tempCardId))
             {
                 HasHumanCard tmpCard = F_GetHumCardById(m_tempCardId);
                 if (tmpCard != null && tmpCard.level > m_tempLvUp)
                 {
                     tmpIsLvUp = true;
                 }
             }
             else if (F_IdIsEquCard(m_tempCardId))
             {
                 HasEquCard tmpCard = F_GetEquCardById(m_tempCardId);
                 if (tmpCard != null && tmpCard.level > m_tempLvUp)
                 {
                     tmpIsLvUp = true;
                 }
             }
             if (tmpIsLvUp)
             {
                 string tmpStr = m_tempCardId + "," + m_tempLvUp + "," + m_oldMinLvAtk + "," + m_oldMaxLvAtk + "," + m_oldMinLvDef + "," + m_oldMaxLvDef;
                 m_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.Qiang2Hua4Success, tmpStr, null, string.Empty);
             }
         }

         public void F_ShowHumanZhuanShengAlert()
         {
             int tmpMsgId = 510;
             string tmpStr = m_tempNewCardId + "," + tmpMsgId + "," + m_tempOldCardNameId;
             m_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.Zhuan3Sheng3Success, tmpStr, null, string.Empty);
         }

         public int F_TuJianHumanList(int nIndex, EM_SJStyle HumanStyle)
         {
             string tmpStr = "select id from generalDB where id in (select min(id) from generalDB where type = " + (int)HumanStyle + " AND (id < '60400' OR id > '60500')  group by grp ) order by start desc LIMIT " + nIndex.ToString() + ", 1";
             SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
             int tmpId = -1;
             while (tmpData.Read())
             {
                 tmpId = tmpData.GetInt32(tmpData.GetOrdinal("id"));
             }
             tmpData.Close();
             return tmpId;
         }

         public int F_GetIndexByCardId(int _cardid, EM_SJStyle HumanStyle)
         {
             string tmpStr = "select id from generalDB where id in (select min(id) from generalDB where type = " + (int)HumanStyle + " AND (id < '60400' OR id > '60500')  group by grp ) order by start desc ";
             SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
             int tmpIndex = 0;
             while (tmpData.Read())
             {
                 if (_cardid == tmpData.GetInt32(tmpData.GetOrdinal("id")))
                 {
                     break;
                 }
                 tmpIndex++;
             }
             Debug.LogError("hasId______:" + tmpIndex);
             tmpData.Close();
             return tmpIndex;
         }

         public EM_SJStyle F_GetStyleByCardId(int _cardid)
         {
             string tmpStr = "select type from generalDB where id=" + _cardid;
             SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
             int tmpType = -1;
             while (tmpData.Read())
             {
                 tmpType = tmpData.GetInt32(tmpData.GetOrdinal("type"));
             }
             tmpData.Close();
             return (EM_SJStyle)tmpType;
         }

         public int F_TuJianHumanListNum(EM_SJStyle HumanStyle)
         {
             string tmpStr = "select count(id) as id from generalDB where id in (select min(id) from generalDB where type = " + (int)HumanStyle + " AND (id < '60400' OR id > '60500')  group by grp) ";
             SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
             int tmpNum = -1;
             while (tmpData.Read())
             {
                 tmpNum = tmpData.GetInt32(tmpData.GetOrdinal("id"));
             }
             tmpData.Close();
             return tmpNum;
         }

         public int F_TuJianEquList(int nIndex, EM_ZBStyle EquStyle)
         {
             string tmpStr = "select id from equDB where type = " + (int)EquStyle + " order by start desc LIMIT " + nIndex.ToString() + ", 1";
             SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
             int tmpId = -1;
             while (tmpData.Read())
             {
                 tmpId = tmpData.GetInt32(tmpData.GetOrdinal("id"));
             }
             tmpData.Close();
             return tmpId;
         }

         public int F_GetEquIndexByCardId(int _cardid, EM_ZBStyle EquStyle)
         {
             string tmpStr = "select id from equDB where type = " + (int)EquStyle + " order by start desc ";
             SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
             int tmpIndex = 0;
             while (tmpData.Read())
             {
                 if (_cardid == tmpData.GetInt32(tmpData.GetOrdinal("id")))
                 {
                     break;
                 }
                 tmpIndex++;
             }
             Debug.LogError("hasId______:" + tmpIndex);
             tmpData.Close();
             return tmpIndex;
         }

         public EM_ZBStyle F_GetEquStyleByCardId(int _cardid)
         {
             string tmpStr = "select type from equDB where id=" + _cardid;
             SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
             int tmpType = -1;
             while (tmpData.Read())
             {
                 tmpType = tmpData.GetInt32(tmpData.GetOrdinal("type"));
             }
             tmpData.Close();
             return (EM_ZBStyle)tmpType;
         }

         public int F_TuJianEquListNum(EM_ZBStyle EquStyle)
         {
             string tmpStr = "select count(id) as id from equDB where type =  " + (int)EquStyle;
             SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
             int tmpNum = -1;
             while (tmpData.Read())
             {
                 tmpNum = tmpData.GetInt32(tmpData.GetOrdinal("id"));
             }
             tmpData.Close();
             return tmpNum;
         }

         public int F_TuJianGetNextGrpCard(int grpId, long NowCard)
         {
             string tmpStr = "select id from generalDB where grp=" + grpId + " and id>" + NowCard + " limit 0,1";
             SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
             int tmpId = -1;
             while (tmpData.Read())
             {
                 tmpId = tmpData.GetInt32(tmpData.GetOrdinal("id"));
             }
             tmpData.Close();
             return tmpId;
         }

         public int F_TuJianGetFirstGrpCard(int grpId)
         {
             string tmpStr = "select id from generalDB where grp=" + grpId + " limit 0,1";
             SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
             int tmpId = -1;
             while (tmpData.Read())
             {
                 tmpId = tmpData.GetInt32(tmpData.GetOrdinal("id"));
             }
             tmpData.Close();
             return tmpId;
         }

         public bool F_IsSuper5StartCard(int grpId, long cardId)
         {
             string tmpStr = "select id from generalDB where start=5 and grp=" + grpId + " limit 1,1";
             SqliteDataReader tmpData = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
             int tmpId = -1;
             while (tmpData.Read())
             {
                 tmpId = tmpData.GetInt32(tmpData.GetOrdinal("id"));
             }
             tmpData.Close();
             if (tmpId == cardId)
             {
                 return true;
             }
             return false;
         }
        #endregion
        #region 卡牌强化和
        public struct RebirthNewCard
        {
            public string n_CardID;
            public string n_CardGID;
            public string n_CardLevel;
            public string n_RebirthSkill;
            public string n_RebirthCount;
        }
        #endregion




   
        #endregion

    #region 卡牌数据类型
        private class CardUpgradeInfo
        {
            private int level;
            private int baseValue;
            private float addRate;
            private int addValue;

            public CardUpgradeInfo(CardDB.CardUpgradeInfo theCardUpgradeInfo)
            {
                clone(theCardUpgradeInfo);
            }

            public CardUpgradeInfo(int level, int baseValue, float addRate, int addValue)
            {
                this.level = level;
                this.baseValue = baseValue;
                this.addRate = addRate;
                this.addValue = addValue;
            }

            public void clone(CardUpgradeInfo theCardUpgradeInfo)
            {
                setLevel(theCardUpgradeInfo.getLevel());
                setBaseValue(theCardUpgradeInfo.getBaseValue());
                setAddRate(theCardUpgradeInfo.getAddRate());
                setAddValue(theCardUpgradeInfo.getAddValue());
            }

            public int getLevel()
            {
                return this.level;
            }

            public void setLevel(int level)
            {
                this.level = level;
            }

            public int getBaseValue()
            {
                return baseValue;
            }

            public void setBaseValue(int baseValue)
            {
                this.baseValue = baseValue;
            }

            public float getAddRate()
            {
                return this.addRate;
            }

            public void setAddRate(float addRate)
            {
                this.addRate = addRate;
            }

            public int getAddValue()
            {
                return this.addValue;
            }

            public void setAddValue(int addValue)
            {
                this.addValue = addValue;
            }

            public int getValue()
            {
                return this.getAddValue() + this.getBaseValue();
            }
        }

        /// <summary>
        /// 我的卡牌基础
        /// </summary>
        public class HasCard
        {
            public long id;
            public int level = 1;
            public int Exp;
            public int NeedExp;
            
            public int lv_minAtk;
            public int lv_maxAtk;
            public int lv_minDef;
            public int lv_maxDef;
            public bool isUse;
        }

        #region 关于卡牌数据类型的变量
            public class HasHumanCard : HasCard
            {
                public int ReLifeTime;
                public int ReincarSkill = -1;

                public int equ_minAtk;
                public int equ_maxAtk;
                public int equ_minDef;
                public int equ_maxDef;
                public int skill_AddAtk;
                public int skill_AddDef;

                public int end_minAtk;
                public int end_maxAtk;
                public int end_minDef;
                public int end_maxDef;
                public string End_Atk = string.Empty;
                public string End_Def = string.Empty;

                public GeneralConfigDB.generalBase baseInfo;

                public string skill1Name = string.Empty;
                public string skill2Name = string.Empty;
                public string skill3Name = string.Empty;
                public string skill4Name = string.Empty;
                public string skill5Name = string.Empty;

                public string ReSkillName = string.Empty;

                public string CardName = string.Empty;
            }
        #endregion

        #region 关于装备数据类型的变量
            public class HasEquCard : HasCard
            {
                public float end_AddVal;
                public int end_minAtk;
                public int end_maxAtk;
                public int end_minDef;
                public int end_maxDef;

                public string End_Atk = string.Empty;
                public string End_Def = string.Empty;

                public WeaponConfigDB.EquBase baseInfo;

                public string CardName = string.Empty;
            }
        #endregion
    #endregion
}
