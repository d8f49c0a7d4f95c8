/// <summary>
/// Extra dice kind: normal, reward or punish, with Normal as the zero default.
/// </summary>
public enum EExDiceType
{
    Normal,

    Reward,

    Punish,
}
