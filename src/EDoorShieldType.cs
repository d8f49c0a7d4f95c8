/// <summary>
/// Door restrictions; NoNpc is labeled as barring non-player characters.
/// </summary>
public enum EDoorShieldType
{
    None,

    [Sirenix.OdinInspector.LabelText("禁止非玩家角色")]
    NoNpc,
}
