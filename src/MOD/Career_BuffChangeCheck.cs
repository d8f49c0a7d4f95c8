/*
 * Tests whether a buff change event matches the configured filters: buff id, buff effect type, add
 * or remove, layer increase or decrease, and the side of the changed role. IsReach unpacks the
 * five event arguments and fails on a wrong type or a null changed role. It then evaluates each
 * enabled filter; a disabled filter counts as passed, and the result is the AND of all of them.
 */
using Game;

using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

namespace MOD;

[LabelText("buff变化检查（仅能自身及战斗内非自身buff变化的触发节点使用）")]
public class Career_BuffChangeCheck : CareerBaseCheck
{
    [LabelText("检查buff id")]
    public bool CheckBuffId = false;
    
    [ShowIf("@CheckBuffId == true")]
    [ValueDropdown("@MODHelper.EditorConfigBuffList")]
    [LabelText("Buff Id")]
    public int BuffId;
    
    [LabelText("检查buff变化类型")]
    public bool CheckBuffEffectType = false;
    
    [ShowIf("@CheckBuffEffectType == true")]
    [LabelText("Buff 效果类型")]
    public EBuffEffectType BuffEffectType;
    
    /// <summary>
    /// The change-state and layer-change flags hide each other in the inspector, but IsReach
    /// evaluates both if both are set.
    /// </summary>
    [ShowIf("@CheckBuffLayerChangeType == false")]
    [LabelText("检查buff变化状态")]
    public bool CheckBuffChangeType = false;
    
    [ShowIf("@CheckBuffChangeType == true")]
    [LabelText("是否为添加buff")]
    public bool IsAdd;
    
    [ShowIf("@CheckBuffChangeType == false")]
    [LabelText("检查是否为buff层数变化")]
    public bool CheckBuffLayerChangeType = false;
    
    [ShowIf("@CheckBuffLayerChangeType == true")]
    [LabelText("是否为buff层数增加")]
    public bool IsAddLayer;
    
    [LabelText("检查buff变化对象")]
    public bool CheckChangeTarget = false;
    
    [ShowIf("@CheckChangeTarget == true")]
    [LabelText("是否为友方")]
    public bool IsAlly = false;

    /// <summary>
    /// args must hold exactly five items: [0] the BattleRole whose buff changed, [1] the buff id as
    /// int, [2] the add flag as bool, [3] the layer-update flag as bool, [4] the layer delta as
    /// int.
    /// </summary>
    public override bool IsReach(RoleData target, RoleLibraryData libRole, params object[] args)
    {
        if (target == null || target.Role == null)
        {
            return false;
        }

        if (args == null || args.Length != 5)
        {
            return false;
        }

        BattleRole bandRole = args[0] as BattleRole;
        int bandBuffId = 0; 
        if (args[1] is int)
        {
            bandBuffId = (int)args[1];
        }
        else
        {
            return false;
        }

        bool bandIsAdd = false;
        if (args[2] is bool)
        {
            bandIsAdd = (bool) args[2];
        }
        else
        {
            return false;
        }

        bool bandUpdateLayer = false;
        if (args[3] is bool)
        {
            bandUpdateLayer = (bool) args[3];
        }
        else
        {
            return false;
        }

        int changeLayer = (int)args[4];
        if (args[4] is int)
        {
            changeLayer = (int)args[4];
        }
        else
        {
            return false;
        }
        
        if (bandRole == null)
        {
            return false;
        }
        
        bool buffIdResult = true;
        if (CheckBuffId)
        {
            buffIdResult = bandBuffId == BuffId;
        }

        bool buffEffectTypeResult = true;
        if (CheckBuffEffectType)
        {
            // The effect type is read from the buff's config, so an id with no config fails this
            // filter.
            var config = ResManager.Instance.BuffFactory.GetConfig(bandBuffId);
            if (config != null)
            {
                buffEffectTypeResult = config.BuffEffectType == BuffEffectType;
            }
            else
            {
                buffEffectTypeResult = false;
            }
        }

        bool buffChangeTypeResult = true;
        if (CheckBuffChangeType)
        {
            buffChangeTypeResult = bandIsAdd == IsAdd;
        }

        bool buffLayerChangeTypeResult = true;
        // A delta of zero fails in both directions. For example, with IsAddLayer set and the
        // layer-update flag true, a delta of -2 gives false and a delta of 3 gives true.
        if (CheckBuffLayerChangeType)
        {
            if (IsAddLayer)
            {
                buffLayerChangeTypeResult = bandUpdateLayer && changeLayer > 0;
            }
            else
            {
                buffLayerChangeTypeResult = bandUpdateLayer && changeLayer < 0;
            }
        }

        bool changeTargetTypeResult = true;
        if (CheckChangeTarget && bandRole != null)
        {
            // Sides are compared with the role that owns this check (target.Role). IsAlly true
            // needs equal IsAlly values; false needs opposite ones.
            if (IsAlly)
            {
                changeTargetTypeResult = bandRole.IsAlly == target.Role.IsAlly;
            }
            else
            {
                changeTargetTypeResult = bandRole.IsAlly != target.Role.IsAlly;
            }
        }

        // With no filter enabled, any well-formed event that has a changed role passes.
        return buffIdResult && buffEffectTypeResult && buffChangeTypeResult && buffLayerChangeTypeResult && changeTargetTypeResult;
    }
}
