/// <summary>
/// Class of formation net data type. 阵容数据类 (FormationDB 从服务器取得的数据)
/// </summary>
public class FormationNetDataType
{
    /// <summary>
    /// 阵容中一张卡牌(将领)的数据, 全部是字符串, 使用时再 int.Parse / long.Parse
    /// </summary>
    public struct FormationCardData
    {
        /// <summary>
        /// 卡牌ID (配置表中的ID, 如 60127)
        /// </summary>
        public string n_CardID;
        /// <summary>
        /// 卡牌GID (玩家拥有的这张卡的唯一ID)
        /// </summary>
        public string n_CardGID;
        /// <summary>
        /// 等级
        /// </summary>
        public string n_CardLevel;
        /// <summary>
        /// 经验
        /// </summary>
        public string n_CardExp;
        /// <summary>
        /// 攻击最小值
        /// </summary>
        public string n_CardATKMin;
        /// <summary>
        /// 攻击最大值
        /// </summary>
        public string n_CardATKMax;
        /// <summary>
        /// 防御最小值
        /// </summary>
        public string n_CardDEFMin;
        /// <summary>
        /// 防御最大值
        /// </summary>
        public string n_CardDEFMax;
        /// <summary>
        /// 转生技能ID (被动技能) -1或0代表没有
        /// </summary>
        public string n_CardRebirthSkillID;
        /// <summary>
        /// 所在阵位 从1开始
        /// </summary>
        public string n_CardSlot;
    }

    /// <summary>
    /// 阵容的统计数据
    /// </summary>
    public struct FormationDataCount
    {
        /// <summary>
        /// 阵容总攻击 (显示用 如 "1200-1500")
        /// </summary>
        public string n_FormationATKCount;
        /// <summary>
        /// 阵容总防御 (显示用)
        /// </summary>
        public string n_FormationDEFCount;
        /// <summary>
        /// 阵容中的卡牌数量
        /// </summary>
        public string n_FormationOnCount;
        /// <summary>
        /// 阵容已开启的位置数量 (上限)
        /// </summary>
        public string n_FormationCount;
        /// <summary>
        /// 队长所在的阵位, 每组一个 (第1组 1-5, 第2组 6-9, 第3组 10-14, 第4组 15以后)
        /// </summary>
        public int[] n_FormationCaptains;
        /// <summary>
        /// 等级开启新位置的说明文字ID  -1代表不显示
        /// </summary>
        public int n_FormationOpenLevelDescription;
        /// <summary>
        /// 好友数量开启新位置的说明文字ID  -1代表不显示
        /// </summary>
        public int n_FormationOpenFriendDescription;
        /// <summary>
        /// 微博分享开启新位置的说明文字ID  -1代表不显示
        /// </summary>
        public int n_FormationOpenMicroBlogDescription;
    }

    /// <summary>
    /// 阵位上的一件装备
    /// </summary>
    public struct FormationItemData
    {
        /// <summary>
        /// 装备ID (配置表中的ID)  0或者-1代表无这个装备
        /// </summary>
        public string n_ItemID;
        /// <summary>
        /// 装备GID (玩家拥有的这件装备的唯一ID)  0代表无
        /// </summary>
        public string n_ItemGID;
    }

    /// <summary>
    /// 阵位上的四件装备
    /// </summary>
    public struct FormationItemGroupData
    {
        /// <summary>
        /// 武器
        /// </summary>
        public FormationItemData n_WeaponData;
        /// <summary>
        /// 防具
        /// </summary>
        public FormationItemData n_WearingData;
        /// <summary>
        /// 坐骑
        /// </summary>
        public FormationItemData n_MountData;
        /// <summary>
        /// 宝物
        /// </summary>
        public FormationItemData n_TreasureData;
    }
}
