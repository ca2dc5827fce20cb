// 场景编号（Application.LoadLevel 用，0 是登录场景）
public enum GAME_LEVEL
{
    CARD_LIST = 1,  // 卡牌列表
}
