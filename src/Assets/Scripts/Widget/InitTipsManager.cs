/*
 * Spawns tip popups from a prefab under a shared "TipPanel" object and destroys each tip once its
 * tip script reports it is done, then runs the caller's callback. F_InitTipsPanel finds or builds
 * that panel, makes sure it carries TipsChangeAlpha, and clears any tips already on it.
 * F_CreateTips prepares the panel on first use and positions the new tip, and the two public
 * F_InitTips methods differ only in which tip script they drive. The single instance is stored in
 * a static field by Awake, or looked up on the object tagged "EventManager" if requested earlier.
 */
using UnityEngine;

/// <summary>
/// 提示框的生成: 在 TipPanel 下实例化提示预设, 显示完毕后销毁
/// </summary>
public class InitTipsManager : MonoBehaviour
{
	public GameObject n_TipsPrefab;			// 未指定预设时使用

	private static InitTipsManager instance = null;
	private GameObject n_TipPanel;

	void Awake()
	{
		instance = this;
	}

	public static InitTipsManager getInstance()
	{
		if (instance == null)
		{
			// Covers calls made before this component's Awake has run; it assumes the tagged
			// object exists and carries this component.
			instance = GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>();
		}
		return instance;
	}

	//-------------------------------------------------------------------
	/// 准备 TipPanel, 清掉上一个提示
	public void F_InitTipsPanel()
	{
		n_TipPanel = GameObject.Find("TipPanel");
		if (n_TipPanel == null)
		{
			n_TipPanel = new GameObject("TipPanel");
			// A newly built panel is parented under "Anchor" when present, otherwise "UI Root
			// (2D)", otherwise left at scene root.
			GameObject tParent = GameObject.Find("Anchor") ?? GameObject.Find("UI Root (2D)");
			if (tParent != null) n_TipPanel.transform.parent = tParent.transform;
			n_TipPanel.transform.localPosition = Vector3.zero;
			n_TipPanel.transform.localScale = Vector3.one;
		}
		if (n_TipPanel.GetComponent<TipsChangeAlpha>() == null) n_TipPanel.AddComponent<TipsChangeAlpha>();
		// Destroy takes effect at the end of the frame, so the old tips are gone before the next
		// one is drawn.
		foreach (Transform tChild in n_TipPanel.transform)
		{
			Destroy(tChild.gameObject);
		}
	}

	//-------------------------------------------------------------------
	public void F_InitTips(GameObject nTipsPrefab, string nTipsText, int nPosY = -70, bool nbePopTips = false, CustomDelegate.TipsRetrunDelegate nDelegate = null)
	{
		GameObject tTips = F_CreateTips(nTipsPrefab, nPosY);
		if (tTips == null) return;
		// The completion callback destroys the tip first and then reports 0 to the caller's
		// delegate, if one was given.
		tTips.GetComponent<TipsManager>().F_InitTips(nTipsText, delegate()
		{
			Destroy(tTips);
			if (nDelegate != null) nDelegate(0);
		}, true);
	}

	//-------------------------------------------------------------------
	public void F_InitTips_LoginReward(GameObject nTipsPrefab, LoginDB.RewardData nData, int nPosY = -70, CustomDelegate.AppDelegate nDelegate = null)
	{
		GameObject tTips = F_CreateTips(nTipsPrefab, nPosY);
		if (tTips == null) return;
		tTips.GetComponent<LoginReward_TipsManager>().F_InitTips(nData, delegate()
		{
			Destroy(tTips);
			if (nDelegate != null) nDelegate();
		}, true);
	}

	private GameObject F_CreateTips(GameObject nTipsPrefab, int nPosY)
	{
		// A null argument falls back to the inspector prefab; with neither set no tip is made and
		// both public callers return quietly.
		if (nTipsPrefab == null) nTipsPrefab = n_TipsPrefab;
		if (nTipsPrefab == null) return null;
		// Only runs when no panel is cached yet, and in that case it also destroys any tips left
		// on an existing panel.
		if (n_TipPanel == null) F_InitTipsPanel();
		GameObject tTips = (GameObject)Instantiate(nTipsPrefab);
		tTips.transform.parent = n_TipPanel.transform;
		// The tip is centred horizontally; with the default nPosY of -70 it sits 70 units below
		// the panel origin.
		tTips.transform.localPosition = new Vector3(0, nPosY, 0);
		tTips.transform.localScale = Vector3.one;
		return tTips;
	}
}
