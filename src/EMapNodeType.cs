/*
 * Map node kinds (ordinary, shop and relay), labelled for the Odin editor, with None as default.
 */
using Sirenix.OdinInspector;

public enum EMapNodeType
{
    None,
    [LabelText("普通节点")]
    OrdinaryNode,
    [LabelText("商店节点")]
    ShopNode,
    [LabelText("中转节点")]
    MoveNode
}
