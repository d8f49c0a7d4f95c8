/*
 * Pairs a Rewired input action with the axis range it uses.
 */
using Rewired;

public class RewiredActionData
{
	public InputAction Self;

	public AxisRange ActionRange;

	public RewiredActionData(InputAction action, AxisRange axisRange)
	{
		Self = action;
		ActionRange = axisRange;
	}
}
