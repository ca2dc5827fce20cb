/*
 * Turns left and right button presses into the same ring movement that swipes use. The button type
 * maps to a swipe direction, every PointMove under the animation panel steps that way, and the
 * card landing on slot 4 is selected. Start caches the animation panel and the UI manager, both
 * found through the tagged login panel manager, so F_ButtonFunction depends on Start having run.
 */
using UnityEngine;

public class SelectCharaterButtonManager : MonoBehaviour
{
    
		public enum SelectCharaterButtonType
		{
				LeftButton = 0,
				RightButton = 1
		};
		public GameObject[] TargetPoint;
		private GameObject n_AnimaPanel;
		private SelectCharaterUIManager n_SelectCharaterUIManager;

		void Start ()
		{
				n_AnimaPanel = GameObject.FindGameObjectWithTag ("LoginPanelManager").GetComponent<GamePanelManager> ().SelectCharaterUI.GetComponent<SelectCharaterUIManager> ().n_SelectCharaterAnimaPanel;
				n_SelectCharaterUIManager = GameObject.FindGameObjectWithTag ("LoginPanelManager").GetComponent<GamePanelManager> ().SelectCharaterUI.GetComponent<SelectCharaterUIManager> ();				
		}

		public void F_ButtonFunction (SelectCharaterButtonManager.SelectCharaterButtonType n_ButtonType)
		{
				// Left is the default, so the LeftButton case only restates it.
				FingerGestures.SwipeDirection direction = FingerGestures.SwipeDirection.Left;
				switch (n_ButtonType) {
				case SelectCharaterButtonType.LeftButton:
						direction = FingerGestures.SwipeDirection.Left;
						break;
				case SelectCharaterButtonType.RightButton:
						direction = FingerGestures.SwipeDirection.Right;
						break;
				}
				
				PointMove[] mMovePoints = n_AnimaPanel.GetComponentsInChildren<PointMove> ();
				for (int i = 0; i < mMovePoints.Length; i++) {
						mMovePoints [i].F_SetMove (direction, TargetPoint);
						// Checked after each card moves, so only the card now at slot 4 triggers
						// the selection.
						if (mMovePoints [i].Index == 4) {
								n_SelectCharaterUIManager.GetComponent<SelectCharaterUIManager> ().F_SelectCharater (mMovePoints [i].n_SelectCharaterType);
						}
				}
		}
}
