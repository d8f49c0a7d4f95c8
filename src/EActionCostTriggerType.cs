using Sirenix.OdinInspector;

/// <summary>
/// When a rule-module action cost event fires: on the remaining action points, or on the
/// accumulated action cost. Stored in map configs.
/// </summary>
public enum EActionCostTriggerType
{
    [LabelText("剩余行动数")]
    Residue,
    [LabelText("累积行动数")]
    Accumulate,
}
