using Game;

/// <summary>
/// 骰子检定的返回值
/// </summary>
public class DiceCheckResultData
{
    /// <summary>
    /// Role starts null and CanStrickBack false until the check fills them in.
    /// </summary>
    public BattleRole Role;
    public bool CanStrickBack;
}
