 /*
  * A character's health state, from Healthy through SevereWound to Death, with None first.
  */
 using Sirenix.OdinInspector;

public enum ELifeState
{
    None,
    [LabelText("健康")]
    Healthy,
    [LabelText("重伤")]
    SevereWound,
    [LabelText("倒下")]
    Death
}
