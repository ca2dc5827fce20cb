/*
 * Holds option enums for UI animation and tween triggers; Direction and DisableCondition share
 * signs, with -1 for reverse and 1 for forward.
 */
namespace AnimationOrTween
{
	public enum Trigger
	{
		OnClick = 0,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
	}

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay,
	}

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
