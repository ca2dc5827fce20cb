/*
 * Animates one dropped item. On its first Update it records its start position, then bounces up
 * and back down, holds, and fades the sprite out. Finish then reports the stored value to
 * BattleManager as gold or as a card and destroys the object. SetType picks the sprite name by the
 * enum's integer value.
 */
using UnityEngine;

/// <summary>
/// 怪物死亡掉落 (金币或卡牌) 的动画: 弹起, 落下停一会, 淡出;
/// 播完把数值交给 BattleManager (AddGold / AddCard) 并销毁自己.
/// </summary>
public class DropGoldAnim : MonoBehaviour
{
    public enum DropType
    {
        card = 0,
        gold,
    }

    public UISprite m_DropSprite;
    /// <summary>
    /// Indexed by (int)DropType: card is 0 and gold is 1.
    /// </summary>
    public string[] m_SpriteNames = { "card", "gold" };    //按 DropType 的图片名
    public float m_JumpHeight = 60f;
    public float m_JumpTime = 0.4f;
    public float m_StayTime = 0.5f;
    public float m_FadeTime = 0.3f;

    private int nCallValue = 0;
    private DropType nType = DropType.gold;
    private BattleManager nBattleManager = null;
    private Vector3 nStartPos;
    private float nTime = 0f;
    private bool isStart = false;

    public void SetCallValue(int _value)
    {
        nCallValue = _value;
    }

    public void SetType(DropType _type)
    {
        nType = _type;
        UISprite tSprite = GetSprite();
        // A type beyond the array leaves the sprite unchanged.
        if (tSprite != null && (int)_type < m_SpriteNames.Length)
        {
            tSprite.spriteName = m_SpriteNames[(int)_type];
        }
    }

    public void SetBattleManager(BattleManager _manager)
    {
        nBattleManager = _manager;
    }

    void Update()
    {
        if (!isStart)
        {
            isStart = true;
            nStartPos = transform.localPosition;
            nTime = 0f;
        }
        nTime += Time.deltaTime;
        if (nTime < m_JumpTime)
        {
            //抛物线: 先升后落回原处
            float tFactor = nTime / m_JumpTime;
            // The height 4h·t·(1−t) is 0 at both ends and peaks at h when t is 0.5. For example,
            // 0.2 s into a 0.4 s jump with height 60 gives 60.
            transform.localPosition = nStartPos + new Vector3(0f, m_JumpHeight * 4f * tFactor * (1f - tFactor), 0f);
            return;
        }
        transform.localPosition = nStartPos;
        // The fade starts after the jump plus the stay. With the defaults it begins at 0.9 s and
        // ends at 1.2 s.
        float tFadeTime = nTime - m_JumpTime - m_StayTime;
        if (tFadeTime < 0f)
        {
            return;
        }
        UISprite tSprite = GetSprite();
        if (tFadeTime < m_FadeTime)
        {
            if (tSprite != null)
            {
                // For example, 0.15 s into a 0.3 s fade gives alpha 0.5.
                tSprite.alpha = 1f - tFadeTime / m_FadeTime;
            }
            return;
        }
        Finish();
    }

    private void Finish()
    {
        // Disabled first so Update cannot run Finish again before the deferred Destroy takes
        // effect.
        enabled = false;
        if (nBattleManager != null)
        {
            // Any type other than gold is reported as a card.
            if (nType == DropType.gold)
            {
                nBattleManager.AddGold(nCallValue);
            }
            else
            {
                nBattleManager.AddCard(nCallValue);
            }
        }
        Destroy(gameObject);
    }

    private UISprite GetSprite()
    {
        if (m_DropSprite == null)
        {
            m_DropSprite = GetComponentInChildren<UISprite>();
        }
        return m_DropSprite;
    }
}
