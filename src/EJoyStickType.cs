/*
 * Controller families with explicit values 0 to 2 and editor labels PS and XBox.
 */
using Sirenix.OdinInspector;

public enum EJoyStickType
{
    [LabelText("通用")]
    None = 0,
    [LabelText("PS")]
    Wireless_Controller = 1,
    [LabelText("XBox")]
    XInput_Gamepad = 2
}
