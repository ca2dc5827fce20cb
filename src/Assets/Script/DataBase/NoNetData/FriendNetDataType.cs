/// <summary>
/// Class of friend net data type. 好友数据类
/// </summary>
public class FriendNetDataType
{
    /// <summary>
    /// 获得好友数量
    /// </summary>
    public struct FriendCountData
    {
        public int n_Amount;
        public int n_AmountMax;
    }

    /// <summary>
    /// 好友数据
    /// </summary>
    public struct FriendData
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string n_Name;
        /// <summary>
        /// 等级
        /// </summary>
        public int n_Level;
        /// <summary>
        /// 账号
        /// </summary>
        public string n_Account;
        /// <summary>
        /// 攻击次数
        /// </summary>
        public string n_ATKCount;
        /// <summary>
        /// 防守次数
        /// </summary>
        public string n_DEFCount;
        /// <summary>
        /// 攻击最小值
        /// </summary>
        public string n_ATKMin;
        /// <summary>
        /// 攻击最大值
        /// </summary>
        public string n_ATKMax;
    }

    /// <summary>
    /// 好友卡牌详细数据
    /// </summary>
    public struct FriendDetailData
    {
        /// <summary>
        /// 卡牌ID
        /// </summary>
        public string n_CardID;
        /// <summary>
        /// 攻击值
        /// </summary>
        public string n_ATKCount;
        /// <summary>
        /// 防守值
        /// </summary>
        public string n_DEFCount;
        /// <summary>
        /// 是否在编队序列中 无下划线的是编队
        /// </summary>
        public string n_OnFormation;
    }

    /// <summary>
    /// 好友编队（攻防）列表数据
    /// </summary>
    public struct FriendFormationCardData
    {
        /// <summary>
        /// 卡牌ID
        /// </summary>
        public string n_CardID;
        /// <summary>
        /// 攻击值
        /// </summary>
        public string n_ATKCount;
        /// <summary>
        /// 防守值
        /// </summary>
        public string n_DEFCount;
    }

    /// <summary>
    /// 好友编队（其他属性）详细数据
    /// </summary>
    public struct FriendFormationDetailData
    {
        /// <summary>
        /// 级别
        /// </summary>
        public int n_Level;
        /// <summary>
        /// 经验
        /// </summary>
        public int n_Exp;
        /// <summary>
        /// 编队装备位武器ID
        /// </summary>
        public long n_WeaponID;
        /// <summary>
        /// 编队装备位穿戴ID
        /// </summary>
        public long n_WearingID;
        /// <summary>
        /// 编队装备位战马ID
        /// </summary>
        public long n_MountID;
        /// <summary>
        /// 编队装备位宝物ID
        /// </summary>
        public long n_TreasureID;
    }

    /// <summary>
    /// 好友消息数据
    /// </summary>
    public struct FriendMessageData
    {
        /// <summary>
        /// 类型
        /// </summary>
        public int n_Type;
        /// <summary>
        /// 发送人昵称
        /// </summary>
        public string n_Sender;
        /// <summary>
        /// 文本内容
        /// </summary>
        public string n_Text;
        /// <summary>
        /// 标题内容
        /// </summary>
        public string n_Title;
        /// <summary>
        /// 详细内容
        /// </summary>
        public string n_Description;
        /// <summary>
        /// 经验
        /// </summary>
        public string exp;
        /// <summary>
        /// 金钱
        /// </summary>
        public string gold;
        /// <summary>
        /// 游戏币
        /// </summary>
        public string money;
        /// <summary>
        /// 卡牌类型
        /// </summary>
        public string cardString;
        /// <summary>
        /// 卡牌数量
        /// </summary>
        public string cardCount;
        /// <summary>
        /// 时间
        /// </summary>
        public string n_Time;
        public string n_Account;
        public string n_MessageID;
    }

    /// <summary>
    /// 复仇信息数据
    /// </summary>
    public struct FriendRevengeMessageData
    {
        /// <summary>
        /// 卡牌ID
        /// </summary>
        public string n_CardID;
        /// <summary>
        /// 攻击值
        /// </summary>
        public string n_ATKCount;
        /// <summary>
        /// 生命值
        /// </summary>
        public string n_DEFCount;
        /// <summary>
        /// 获胜金钱
        /// </summary>
        public string n_WINGold;
        /// <summary>
        /// 获胜经验
        /// </summary>
        public string n_WINExp;
        /// <summary>
        /// 失败金钱
        /// </summary>
        public string n_LOSEGold;
        /// <summary>
        /// 失败经验
        /// </summary>
        public string n_LOSEExp;
    }
}
