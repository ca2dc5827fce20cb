/*
 * Moves one character card around a ring of target points. Index is the card's 1-based slot: a
 * right swipe decrements it and a left swipe increments it, wrapping over the TargetPoint array,
 * and the card is tweened to the new point. Slot 4 is the selected slot, shown at full opacity and
 * scale 712, while other slots use alpha 0.4 and scale 436. The card is hidden while it rests at
 * slot 2. n_CanMove is false from the start of a move until F_SetStatus runs at the end of the
 * tween.
 */
using UnityEngine;

public class PointMove : MonoBehaviour
{
	//节点顺序
	public int Index;
	public SelectCharaterUIManager.SelectCharaterType n_SelectCharaterType;
	public GameObject n_Cube;
	//是否可以移动
	private bool n_CanMove = true;

	void Start ()
	{
		//初始化颜色和大小比例
		if (Index == 4) {
			iTween.ColorTo (n_Cube, iTween.Hash ("a", 1f, "time", 0.5f));
		} else {
			iTween.ColorTo (n_Cube, iTween.Hash ("a", 0.4f, "time", 0.5f));
		}
		// A card that starts at slot 2 begins hidden.
		if (Index == 2) {
			n_Cube.SetActive (false);
		}
	}
	
	public void F_SetMove (FingerGestures.SwipeDirection direction,GameObject[] TargetPoint)
	{

		Debug.Log ("F_SetMove____________________________________");
		// Reactivated before moving so that a card leaving slot 2 is visible during its tween.
		if (!n_Cube.activeSelf)
			n_Cube.SetActive (true);
		n_CanMove = false;
		//右滑
		if (direction == FingerGestures.SwipeDirection.Right) {
			Index--;
			// Wraps downward: with 5 points, Index 1 becomes 5.
			if (Index < 1) {
				Index = TargetPoint.Length;
			}
		}
		//左滑
		else if (direction == FingerGestures.SwipeDirection.Left) {
			Index++;
			// Wraps upward: with 5 points, Index 5 becomes 1.
			if (Index > TargetPoint.Length) {
				Index = 1;
			}
		}
		//选中位置实现动画
		F_SetMoveFunction (TargetPoint);
		//实现颜色变化
		F_SetColorFunction ();
	}

	private void F_SetMoveFunction (GameObject[] TargetPoint)
	{
		// TargetPoint is read at Index - 1 because slots start at 1. At the selected slot, TypeOne
		// is shifted 0.15 left on x and TypeThree 0.02 left.
		if (n_SelectCharaterType ==  SelectCharaterUIManager.SelectCharaterType.TypeOne&&Index == 4) {
			iTween.MoveTo (n_Cube,iTween.Hash ("position", new Vector3 (TargetPoint [Index - 1].GetComponent<Transform> ().position.x - 0.15f, TargetPoint [Index - 1].GetComponent<Transform> ().position.y, TargetPoint [Index - 1].GetComponent<Transform> ().position.z), "time", 0.5f, "oncomplete", "F_SetStatus"));
		} else if (n_SelectCharaterType ==  SelectCharaterUIManager.SelectCharaterType.TypeThree&&Index == 4) {
			iTween.MoveTo (n_Cube,iTween.Hash ("position", new Vector3 (TargetPoint [Index - 1].GetComponent<Transform> ().position.x - 0.02f, TargetPoint [Index - 1].GetComponent<Transform> ().position.y, TargetPoint [Index - 1].GetComponent<Transform> ().position.z), "time", 0.5f, "oncomplete", "F_SetStatus"));
		} else {
			iTween.MoveTo (n_Cube, iTween.Hash ("position", TargetPoint [Index - 1].GetComponent<Transform> ().position, "time", 0.5f, "oncomplete", "F_SetStatus"));
		}
		//设置缩放比例
		if (Index == 4) {
			// The scale tween calls F_SetStatus on this object when it completes.
			iTween.ScaleTo (n_Cube, iTween.Hash ("scale", new Vector3 (712, 712, 1), "time", 0.5f,"oncompletetarget",this.gameObject, "oncomplete", "F_SetStatus"));
		} else {
			iTween.ScaleTo (n_Cube, iTween.Hash ("scale", new Vector3 (436, 436, 1), "time", 0.5f,"oncompletetarget",this.gameObject, "oncomplete", "F_SetStatus"));
		}
	}
	//设置颜色变化
	private void F_SetColorFunction ()
	{
		if (Index == 4) {
				iTween.ColorTo (n_Cube, iTween.Hash ("a", 1f, "time", 0.5f));
		} else {
				iTween.ColorTo (n_Cube, iTween.Hash ("a", 0.4f, "time", 0.5f));
		}
	}
	//设置是否存在滑动开关状态
	private void F_SetStatus ()
	{
		n_CanMove = true;
		// A card that ends at slot 2 is hidden again once its tween finishes.
		if (Index == 2) {
			n_Cube.SetActive (false);
		}
	}

	public bool F_GetStatus ()
	{
		return n_CanMove;
	}
}
