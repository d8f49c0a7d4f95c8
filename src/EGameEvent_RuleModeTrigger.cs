/// <summary>
/// Rule module trigger events; ActionPowerChange is fixed at ID 600.
/// </summary>
public enum EGameEvent_RuleModeTrigger
{
    None = 0,
    ActionPowerChange = 600 ,
}
