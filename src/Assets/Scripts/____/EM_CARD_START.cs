// 卡牌星级（baseInfo.start 的值）
public enum EM_CARD_START
{
    /// <summary>
    /// Numbering starts at 1, so each value equals its star count; FIVE_START is 5.
    /// </summary>
    ONE_START = 1,
    TWO_START,
    THREE_START,
    FOUR_START,
    FIVE_START,
}
