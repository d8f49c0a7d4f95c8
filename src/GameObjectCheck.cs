/*
 * Tests whether a unit's game object is active in the scene hierarchy, or inactive, as Type
 * selects.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[HelpLinkAttribute("https://help.example/docs/condition-checks#J7YNy")]
[LabelText("节点开关检测")]
public class GameObjectCheck : BaseBranchCheck
{
    /// <summary>
    /// Each ShowIf hides one key field once the other is filled, so the inspector offers one key at
    /// a time.
    /// </summary>
    [LabelText("节点标识"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.NodeList"), ShowIf("@string.IsNullOrEmpty(NpcKey)")]    
    public string NodeKey;
    [LabelText("角色标识"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.NpcList"), ShowIf("@string.IsNullOrEmpty(NodeKey)")]    
    public string NpcKey;
    [LabelText("检测类型")]
    public EType Type;

    public enum EType
    {
        [LabelText("激活")]
        Active,
        [LabelText("未激活")]
        UnActive,
    }
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // The unit passed in is used when neither key is set.
        var unit = element; ;
        if(!string.IsNullOrEmpty(NpcKey))
        {
            unit = BattleHelper.GetTarNpcModel(NpcKey);
        }
        // NodeKey is applied after NpcKey, so when both are filled the node lookup wins.
        if(!string.IsNullOrEmpty(NodeKey))
        {
            unit = BattleHelper.GetTarNode(NodeKey);
        }
        switch (Type)
        {
            case EType.Active:
                // activeInHierarchy is false whenever any parent object is inactive, not only when
                // this object itself is switched off.
                return unit.gameObject.activeInHierarchy;
            case EType.UnActive:
                return !unit.gameObject.activeInHierarchy;
            default:
                return false;
        }
    }
}
