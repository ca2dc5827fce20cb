/*
 * While enabled, listens for swipe gestures. When n_isActiveMove is set, it steps every child
 * PointMove in the swipe direction. It then selects the character whose card lands on slot 4,
 * through the SelectCharaterUIManager found at Start.
 */
using UnityEngine;

public class FingerEvent : MonoBehaviour
{
	public GameObject[] TargetPoint;
	private SelectCharaterUIManager n_SelectCharaterUIManager;
	//是否是激活滑动监听
	public bool n_isActiveMove;
	
	void Start ()
	{
		n_SelectCharaterUIManager = GameObject.FindGameObjectWithTag ("LoginPanelManager").GetComponent<GamePanelManager> ().SelectCharaterUI.GetComponent<SelectCharaterUIManager> ();
	}

	void OnEnable ()
	{
		// Subscribing here and unsubscribing in OnDisable means only enabled objects react to
		// swipes.
		FingerGestures.OnFingerSwipe += OnFingerSwipe;
	}


	void OnDisable ()
	{ 
		FingerGestures.OnFingerSwipe -= OnFingerSwipe;
	}

	private void OnFingerSwipe (int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
	{
		if (!n_isActiveMove)
			return;

		PointMove[] mMovePoints = GetComponentsInChildren<PointMove> ();
		for (int i = 0; i < mMovePoints.Length; i++) {
			mMovePoints [i].F_SetMove (direction, TargetPoint);
			// The check runs right after each card's move, so it sees that card's new Index.
			if (mMovePoints [i].Index == 4) {
				n_SelectCharaterUIManager.F_SelectCharater (mMovePoints [i].n_SelectCharaterType);
			}
		}
	}
}
