// Stand-in for FingerGestures (the asset-store touch-gesture plugin): the global finger
// events the game subscribes to. There is no touch screen here, so nothing raises them on
// its own; a host that wants to play a gesture calls the Raise... methods.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public enum SwipeDirection
	{
		Right,
		Left,
		/// <summary>The older upper-case names, used by some of the game's scripts.</summary>
		RIGHT = Right,
		LEFT = Left,
	}

	public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	public delegate void FingerTapEventHandler(int fingerIndex, Vector2 fingerPos, int tapCount);
	public delegate void FingerDragBeginEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 startPos);
	public delegate void FingerDragMoveEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
	public delegate void FingerDragEndEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerSwipeEventHandler(int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);
	public delegate void DragMoveEventHandler(Vector2 fingerPos, Vector2 delta);

	public static event FingerDownEventHandler OnFingerDown;
	public static event FingerUpEventHandler OnFingerUp;
	public static event FingerTapEventHandler OnFingerTap;
	public static event FingerDragBeginEventHandler OnFingerDragBegin;
	public static event FingerDragMoveEventHandler OnFingerDragMove;
	public static event FingerDragEndEventHandler OnFingerDragEnd;
	public static event FingerSwipeEventHandler OnFingerSwipe;
	/// <summary>A drag by any finger.</summary>
	public static event DragMoveEventHandler OnDragMove;

	public static void RaiseFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		if (OnFingerDown != null) OnFingerDown(fingerIndex, fingerPos);
	}

	public static void RaiseFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		if (OnFingerUp != null) OnFingerUp(fingerIndex, fingerPos, timeHeldDown);
	}

	public static void RaiseFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		if (OnFingerTap != null) OnFingerTap(fingerIndex, fingerPos, tapCount);
	}

	public static void RaiseFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
	{
		if (OnFingerDragBegin != null) OnFingerDragBegin(fingerIndex, fingerPos, startPos);
	}

	/// <summary>Raises both the finger's drag-move event and the any-finger one.</summary>
	public static void RaiseFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		if (OnFingerDragMove != null) OnFingerDragMove(fingerIndex, fingerPos, delta);
		if (OnDragMove != null) OnDragMove(fingerPos, delta);
	}

	public static void RaiseFingerDragEnd(int fingerIndex, Vector2 fingerPos)
	{
		if (OnFingerDragEnd != null) OnFingerDragEnd(fingerIndex, fingerPos);
	}

	public static void RaiseFingerSwipe(int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity)
	{
		if (OnFingerSwipe != null) OnFingerSwipe(fingerIndex, startPos, direction, velocity);
	}
}
