using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// What should the trigger do?
	/// </summary>

	public enum Trigger
	{
		OnClick,		// Play when the collider gets clicked on
		OnHover,		// Play when the mouse hovers over the collider
		OnPress,		// Play when the mouse or touch device gets pressed
		OnHoverTrue,	// Play when the mouse hovers over the collider
		OnHoverFalse,	// Play when the mouse stops hovering over the collider
		OnPressTrue,	// Play when the mouse or touch device gets pressed
		OnPressFalse,	// Play when the mouse or touch device gets released
		OnActivate,		// Play when UICheckbox or UIPopupList changes state
		OnActivateTrue,	// Play when UICheckbox or UIPopupList becomes active
		OnActivateFalse,// Play when UICheckbox or UIPopupList becomes inactive
		OnDoubleClick,	// Play when the collider gets double-clicked on
		OnSelect,		// Play when the collider gets selected
		OnSelectTrue,	// Same as OnSelect
		OnSelectFalse,	// Play when the collider gets deselected
	}

	/// <summary>
	/// Direction the animation should play.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Some animations have the option of disabling the game object once it's finished playing.
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// What to do if the game object is disabled
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
