/// <summary>
/// State of a trait: awake (its effect is on) or asleep. None is no state; Default, in a check,
/// matches any state. Stored in saves and configs as a number, so the order is kept.
/// </summary>
public enum ETraitState
{
    None,
    Wake,
    Sleepy,
    Default,
}
