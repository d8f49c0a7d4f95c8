/*
 * Names gamepad inputs by position: stick axes, two rows of action buttons, shoulders, center
 * buttons, stick presses, the D-pad and whole sticks.
 */
using Rewired;

public enum EControllerButtonType
{
	LeftStickX,
	LeftStickY,
	RightStickX,
	RightStickY,
	ActionBottomRow1,
	ActionBottomRow2,
	ActionBottomRow3,
	ActionTopRow1,
	ActionTopRow2,
	ActionTopRow3,
	LeftShoulder1,
	LeftShoulder2,
	RightShoulder1,
	RightShoulder2,
	Center1,
	Center2,
	Center3,
	LeftStickButton,
	RightStickButton,
	D_Pad_Up,
	D_Pad_Right,
	D_Pad_Down,
	D_Pad_Left,
	LeftStick,
	RightStick,
}
