/*
 * On click, deactivates every non-null panel in hidePanels and then activates every non-null panel
 * in showPanels. Because of this order, a panel listed in both arrays ends up shown.
 */
using UnityEngine;

/// <summary>
/// 面板切换按钮：点击后隐藏一组面板，显示另一组面板。
/// </summary>
public class UIPanelSwitcherButton : MonoBehaviour
{
		public GameObject[] hidePanels;	// 点击后隐藏
		public GameObject[] showPanels;	// 点击后显示

		private void OnClick ()
		{
				for (int i = 0; i < hidePanels.Length; i++) {
						if (hidePanels [i] != null) {
								hidePanels [i].SetActiveRecursively (false);
						}
				}
				for (int i = 0; i < showPanels.Length; i++) {
						if (showPanels [i] != null) {
								showPanels [i].SetActiveRecursively (true);
						}
				}
		}
}
