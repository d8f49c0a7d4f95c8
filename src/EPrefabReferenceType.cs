/*
 * Prefab reference categories with explicit values 10001 to 10003, while None stays 0.
 */
using Sirenix.OdinInspector;

public enum EPrefabReferenceType
{
    None,
    [LabelText("特效")]
    Effect = 10001,
    [LabelText("人物模型")]
    RoleModel = 10002,
    [LabelText("特殊模型")]
    SpecModel = 10003,
}
