/// <summary>
/// 中文数字: 把章节号拆成中文读法的两个字 (图片 01~09 为一到九, 10 为"十").
/// 第 1 章是序章, 显示的数字为章节号减一 (同 GuanQia_StartAnimMgr.F_SetChapterNum).
///   1~10 : 一个字 (个位)           例: 七, 十
///   11~19: 十X  (十位为十, 个位 X)  例: 十三
///   20,30: X十  (十位 X, 个位为十)  例: 二十
///   21~99: X十Y (十位 X, 个位 Y, 中间的"十"是固定图)
/// </summary>
public class ZhongWen_FontHandle
{
    private const int TEN = 10;     //"十"的图片号

    private int m_Num = 0;          //要显示的数字

    /// 传入章节号
    public void F_Init(int _Num)
    {
        m_Num = _Num - 1;
    }

    /// 个位的字
    public int F_GetBits()
    {
        if (m_Num <= 10)
        {
            return m_Num;
        }
        if (m_Num % 10 == 0)
        {
            return TEN;
        }
        return m_Num % 10;
    }

    /// 十位的字
    public int F_GetTen()
    {
        if (m_Num <= 10)
        {
            return 0;
        }
        if (m_Num < 20)
        {
            return TEN;
        }
        return m_Num / 10;
    }
}
