/*
 * Adds a buff, removes one, or sets a buff's layer count. The target is the acting role or, when
 * ChangeRoomActiveNpcBuff is set, every NPC of the current room whose game object is active in the
 * hierarchy. Run builds the target list first, then applies the same change to each target in turn
 * and awaits each buff operation before moving on. Removal either uses a fixed buff id or picks
 * one buff at random from the target's UI-visible buffs that match a type and effect-type filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;

using UnityEngine;
using MOD;
using Sirenix.OdinInspector;


[LabelText("Buff变化")]
public class BuffChangeInitiativeOption : BaseInitiativeSkillOption
{
    [LabelText("变化类型")]
    public EAddChangeMode ChangeType;

    /// <summary>
    /// Shown unless removal is by type, because by-type removal is the only mode that does not use
    /// the id.
    /// </summary>
    [ShowIf("@ChangeType != EAddChangeMode.Remove || RemoveSpecificTypeBuff == false"), LabelText("buff id"), ValueDropdown("@MODHelper.EditorConfigBuffList")]
    public int BuffId;

    [ShowIf("@ChangeType ==EAddChangeMode.SetLayer"), LabelText("改变层数")]
    public int LayerValue;

    [ShowIf("@ChangeType ==EAddChangeMode.SetLayer"), LabelText("添加buff的第一个回合不生效")]
    public bool IgnoreLayerChangeOnFirstRound;

    [ShowIf("@ChangeType ==EAddChangeMode.Remove"), LabelText("随机移除指定类型buff")]
    public bool RemoveSpecificTypeBuff;

    [ShowIf("@ChangeType ==EAddChangeMode.Remove && RemoveSpecificTypeBuff == true"), LabelText("buff 类型")]
    public MOD.EBuffType BuffType;

    [ShowIf("@ChangeType ==EAddChangeMode.Remove && RemoveSpecificTypeBuff == true"), LabelText("buff 效果类型")]
    public MOD.EBuffEffectType BuffEffectType;

    [LabelText("修改场景内的所有处于显示状态的NPC的buff")]
    public bool ChangeRoomActiveNpcBuff;

    public override async Task Run(Game.BattleRole role)
    {
        // Returns without changes when the acting role or its data is missing, even in room mode.
        if (role == null || role.Data == null)
        {
            return;
        }

        List<Game.BattleRole> targets = new List<BattleRole>();
        // In room mode the acting role itself is not added; only active NPCs are targeted.
        if (ChangeRoomActiveNpcBuff)
        {
            for (int i = 0; i < BattleHelper.WorldContent.CurrentActiveRoom.Npcs.Count; i++)
            {
                if (BattleHelper.WorldContent.CurrentActiveRoom.Npcs[i].gameObject.activeInHierarchy)
                {
                    targets.Add(BattleHelper.WorldContent.CurrentActiveRoom.Npcs[i].BattleRole);
                }
            }
        }
        else
        {
            targets.Add(role);
        }

        for (int i = 0; i < targets.Count; i++)
        {
            var curRole = targets[i];

            switch (ChangeType)
            {
                case EAddChangeMode.Add:
                    await BuffHelper.AddBuff(curRole, curRole, BuffId, true, null);
                    break;
                case EAddChangeMode.Remove:
                    if (RemoveSpecificTypeBuff)
                    {
                        List<BuffData> haveBuff = new List<BuffData>();
                        // Filter choice: only BuffType set matches on type; only BuffEffectType
                        // set matches on effect type; otherwise both must match. So with both
                        // None, only buffs whose type and effect type are both None are
                        // candidates.
                        if (BuffType != MOD.EBuffType.None && BuffEffectType == MOD.EBuffEffectType.None)
                        {
                            haveBuff = curRole.Data.BuffList.Where(o => o.Config != null && o.Config.IsShowUI && o.Config.BuffType == BuffType).ToList();
                        }
                        else if (BuffEffectType != MOD.EBuffEffectType.None && BuffType == MOD.EBuffType.None)
                        {
                            haveBuff = curRole.Data.BuffList.Where(o => o.Config != null && o.Config.IsShowUI && o.Config.BuffEffectType == BuffEffectType).ToList();
                        }
                        else
                        {
                            haveBuff = curRole.Data.BuffList.Where(o => o.Config != null && o.Config.IsShowUI && o.Config.BuffType == BuffType && o.Config.BuffEffectType == BuffEffectType).ToList();
                        }

                        if (haveBuff.Count > 0)
                        {
                            // Exactly one buff is removed per target, even when several match.
                            int randomIndex = BattleHelper.RandomRange(0, haveBuff.Count);
                            int targetBuffId = haveBuff[randomIndex].Id;
                            // Removal goes by id, so every buff with the picked entry's id is what
                            // RemoveBuff receives.
                            await BuffHelper.RemoveBuff(curRole, targetBuffId, true, null);
                        }
                    }
                    else
                    {
                        await BuffHelper.RemoveBuff(curRole, BuffId, true, null);
                    }
                    break;
                case EAddChangeMode.SetLayer:
                    // SetLayer only changes a buff the target already has; a missing buff is not
                    // added.
                    var buffData = BuffHelper.GetBuff(curRole, BuffId);
                    if (buffData != null)
                    {
                        await buffData.ChangeLayer(curRole, LayerValue, false, IgnoreLayerChangeOnFirstRound);
                    }
                    break;
            }
        }
    }
}
