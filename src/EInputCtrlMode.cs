/// <summary>
/// 输入控制模式
/// </summary>
public enum EInputCtrlMode
{
    /// <summary>
    /// Input control modes.
    /// </summary>
    None,
	Touch,
	KeyBoard,
	XboxHandle,
    PS4Handle,
}
