/*
 * Drives the level result screen: ShowWinUI or ShowFailUI toggles the matching panel, remembers
 * the opening BattleUI and plays the matching animation, then SetInfo_Win or SetInfo_Fail fills
 * the labels and experience bar, and AddCard lays earned cards out in a grid. All three buttons
 * close through BackLastPanel, whose result depends on the win flag set by the Show call. The
 * animation component is found among the children on first use and cached.
 */
using UnityEngine;

/// <summary>
/// 关卡结算界面 (GuanqiaOhter/05ResultUI): 胜利或失败面板, 关卡名, 等级, 奖励的银两/元宝/经验, 经验条, 获得的卡牌.
/// 按钮: 返回 (OnClickBack), 去强化 (OnClickQiangHua), 去商城 (OnClickShop);
/// 由 BattleUI 打开时回到 BattleUI.OnBackLastPanel, 否则向父物体发 OnBackLastPanel 消息.
/// </summary>
public class ResultUIMgr : MonoBehaviour
{
	public GameObject m_WinPanel;
	public GameObject m_FailPanel;

	public UILabel m_TitleLabel;
	public UILabel m_LvLabel;
	public UILabel m_GoldLabel;
	public UILabel m_CashLabel;
	public UILabel m_ExpLabel;
	public UIFilledSprite m_ExpBar;

	public Transform m_CardLayer;						//获得的卡牌的父节点
	public Vector3 m_CardStartPos = new Vector3(-200f, 0f, 0f);
	public Vector3 m_CardDistance = new Vector3(100f, -120f, 0f);	//x: 列距, y: 行距
	public int m_CardCountPerRow = 5;

	private BattleUI m_BattleUI;
	private bool m_IsWin;
	private ResultAnimatMgr m_AnimatMgr;

	/// <summary>
	/// 显示胜利面板
	/// </summary>
	public void ShowWinUI(BattleUI _BattleUI)
	{
		m_BattleUI = _BattleUI;
		m_IsWin = true;
		ShowPanel(true);
		if (GetAnimatMgr() != null)
		{
			m_AnimatMgr.PlayWinAnimat();
		}
	}

	/// <summary>
	/// 显示失败面板
	/// </summary>
	public void ShowFailUI(BattleUI _BattleUI)
	{
		m_BattleUI = _BattleUI;
		m_IsWin = false;
		ShowPanel(false);
		if (GetAnimatMgr() != null)
		{
			m_AnimatMgr.PlayFailAnimats();
		}
	}

	/// <summary>
	/// 胜利信息: 关卡名, 等级, 奖励银两, 奖励经验, 原有经验, 奖励元宝, 升级所需经验; 经验够升级时等级加一并播升级动画
	/// </summary>
	public void SetInfo_Win(string _title, int _lv, int _gold, int _exp, int _oldExp, int _cash, int _needExp)
	{
		SetLabel(m_TitleLabel, _title);
		SetLabel(m_GoldLabel, "+" + _gold);
		SetLabel(m_CashLabel, "+" + _cash);
		if (m_CashLabel != null)
		{
			// The cash line is hidden when no cash is awarded.
			m_CashLabel.gameObject.SetActive(_cash > 0);
		}
		SetLabel(m_ExpLabel, "+" + _exp);

		int lv = _lv;
		// Experience after the reward, with at most one level gained: old 80, reward 50, need 100
		// gives 130, so the level rises by one and the bar shows 30 of 100. A need of zero or less
		// never levels up.
		int curExp = _oldExp + _exp;
		bool isLevelUp = _needExp > 0 && curExp >= _needExp;
		if (isLevelUp)
		{
			lv++;
			curExp -= _needExp;
		}
		SetLabel(m_LvLabel, "Lv" + lv);
		SetExpBar(curExp, _needExp);
		if (isLevelUp && GetAnimatMgr() != null)
		{
			m_AnimatMgr.PlayLevupAnimat();
		}
	}

	/// <summary>
	/// 失败信息: 关卡名, 等级, 当前经验, 升级所需经验
	/// </summary>
	public void SetInfo_Fail(string _title, int _lv, int _exp, int _needExp)
	{
		SetLabel(m_TitleLabel, _title);
		SetLabel(m_LvLabel, "Lv" + _lv);
		SetLabel(m_ExpLabel, _exp + "/" + _needExp);
		SetExpBar(_exp, _needExp);
	}

	/// <summary>
	/// 放一张获得的卡牌 (第 _index 张, 每行 m_CardCountPerRow 张)
	/// </summary>
	public void AddCard(GameObject _card, int _index)
	{
		if (_card == null)
		{
			return;
		}
		// Keeps the per-row count at least 1 so the column and row arithmetic below never divides
		// by zero.
		int perRow = Mathf.Max(1, m_CardCountPerRow);
		_card.transform.parent = m_CardLayer != null ? m_CardLayer : transform;
		// Column is index modulo perRow and row is index divided by perRow; with the defaults
		// index 7 is column 2, row 1, at (0, -120, 0).
		_card.transform.localPosition = m_CardStartPos + new Vector3(m_CardDistance.x * (_index % perRow), m_CardDistance.y * (_index / perRow), 0f);
		_card.transform.localScale = Vector3.one;
		_card.SetActive(true);
	}

	void OnClickBack()
	{
		BackLastPanel(0);
	}

	void OnClickQiangHua()
	{
		BackLastPanel(1);
	}

	void OnClickShop()
	{
		BackLastPanel(2);
	}

	/// <summary>
	/// 关闭结算: 失败以 OK 返回 (发送失败结果), 胜利以 Cancel 返回 (结果已发送)
	/// </summary>
	private void BackLastPanel(int _type)
	{
		AlertMgr.EM_AlertRetVal retVal = m_IsWin ? AlertMgr.EM_AlertRetVal.Cancel : AlertMgr.EM_AlertRetVal.OK;
		if (m_BattleUI != null)
		{
			m_BattleUI.OnBackLastPanel(retVal, _type);
		}
		else if (transform.parent != null)
		{
			// Without a BattleUI the parent is notified by message instead, and the button code is
			// not sent on this path.
			transform.parent.SendMessage("OnBackLastPanel", retVal, SendMessageOptions.DontRequireReceiver);
		}
		Destroy(gameObject);
	}

	private void ShowPanel(bool _isWin)
	{
		if (m_WinPanel != null)
		{
			m_WinPanel.SetActive(_isWin);
		}
		if (m_FailPanel != null)
		{
			m_FailPanel.SetActive(!_isWin);
		}
	}

	private void SetExpBar(int _exp, int _needExp)
	{
		if (m_ExpBar != null)
		{
			// A need of zero or less shows a full bar; otherwise the ratio is clamped, so
			// experience above the need also shows full.
			m_ExpBar.fillAmount = _needExp > 0 ? Mathf.Clamp01((float)_exp / _needExp) : 1f;
		}
	}

	private void SetLabel(UILabel _label, string _text)
	{
		if (_label != null)
		{
			_label.text = _text;
		}
	}

	private ResultAnimatMgr GetAnimatMgr()
	{
		if (m_AnimatMgr == null)
		{
			m_AnimatMgr = GetComponentInChildren<ResultAnimatMgr>();
		}
		return m_AnimatMgr;
	}
}
