/*
 * Turns an NPC interaction into a battle while its override relation record is Active and the NPC
 * is alive. Trigger first applies the NPC's configured fail state. If that leaves the NPC in Fear,
 * an opposed DEX roll between the scene hero and the NPC can make the NPC flee instead of
 * fighting. Otherwise a fight starts with the NPC's own custom fight option or a default one built
 * here. If the NPC dies in that fight, the override record is switched off so the relation is no
 * longer offered.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GamePlayEvent;
using GamePlayEvent.NPC;
using GamePlayEvent.TimeLine;
using UnityEngine;

/// <summary>
/// 攻击(战斗)
/// </summary>
public class AttackRelation : BaseRelation
{
    public override void Install(MOD_Entity_Npc role)
    {
        RelationId = 6;
        base.Install(role);
    }

    /// <summary>
    /// Offered only when an override relation exists and is Active; with no override the state
    /// stays None and the check fails, and a dead NPC is excluded too.
    /// </summary>
    public override bool ActiveCheck()
    {
        var state = MOD.ERecord.None;
        if (OverrideRelation != null)
        {
            state = OverrideRelation.State;
        }

        if (state != MOD.ERecord.Active)
        {
            return false;
        }

        if (Role.BattleRole.IsDeath)
        {
            return false;
        }

        return true;
    }

    public override async Task Trigger(MOD_Entity_BaseUnit unit)
    {
        MOD_Data_Npc npcData = Role.GetNpcUnitData();
        await base.Trigger(unit);
        // The NPC's relation state becomes its configured FailState first, and the state is read
        // only after this await, so the Fear test sees the state just applied.
        await Role.SetRelationState(npcData.Relation.FailState, unit);

        var state = Role.CurrentRecordData.RelationState.State;
        if (state == ERelationState.Fear)
        {
            // Both sides roll DEX; the hero's fixed result comes from this relation, and the NPC's
            // fixed result is derived from the hero's, so the two forced outcomes stay paired.
            CheckDiceData roleData = new CheckDiceData(BattleHelper
                                                          .SceneHeroInfo.Data, EHeroAttribute.DEX, true);
            EDiceResult relationIdFixedResult =
                    GetRelationIdFixedResult(BattleHelper.SceneHeroInfo);
            roleData.FixedResult = relationIdFixedResult;

            CheckDiceData npcCheckData = new CheckDiceData(Role.BattleRole.Data, EHeroAttribute.DEX, true);
            npcCheckData.FixedResult = GetCompareCheckFixedResult(relationIdFixedResult);

            await PrefabSingleton<UIDicePanel>.Instance.RollCompare(EDiceShowType.SkillCompare,
                                                                    roleData, npcCheckData, false);
            if (AvgPresenterHelper.IsAvgMode)
            {
                await AvgPresenterHelper.ShowSkillCombatToTextMode(PrefabSingleton<UIDicePanel>
                                                                       .Instance.CheckRoleCollect,
                                                                   PrefabSingleton<UIDicePanel>
                                                                       .Instance.CombatRoleCollect,
                                                                   PrefabSingleton<UIDicePanel>.Instance
                                                                       .IsCombatVec);
            }

            // When the compare does not report IsCombatVec, the NPC fades out for one second and
            // both it and the triggering unit are hidden. A narration with the NPC's name follows,
            // and the method returns without entering battle.
            if (!PrefabSingleton<UIDicePanel>.Instance.IsCombatVec)
            {
                Role.Model.Anim.Play("FadeOut");
                await new WaitForSeconds(1);
                await Role.SetActive(false);
                await unit.SetActive(false);

                await PrefabSingleton<UINarratorPanel>.Instance
                       .Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("恐惧逃走了"),
                                           Role.GetRoleData().Name));
                return;
            }
        }

        // The fresh default option is replaced by the NPC's OverrideFight only when that option
        // sets CustomBattleCotent; a non-null override with the flag off still gets the defaults
        // below.
        EnterFightOption conStruct = new EnterFightOption();
        EnterFightOption fightOption = npcData.OverrideFight;
        if (fightOption != null && fightOption.CustomBattleCotent)
        {
            conStruct = fightOption;
        }
        else
        {
            conStruct.BGM = new AudioClipData()
                                {
                                    AudioReference = new AudioResourceReference()
                                                         {
                                                             ReferenceType =
                                                                     EAudioReferenceType
                                                                        .Bgm,
                                                             Key = "battle_lvl2_loop",
                                                         },
                                };

            conStruct.CustomBattleCotent = true;

            // Default fight: escape is allowed and enemies are taken from the trigger element. On
            // victory both the trigger element and the node keyed by this NPC are set inactive,
            // and escape runs one plain BaseOption.
            conStruct.CanEscape           = true;
            conStruct.DisableEscapeEnemy  = false;
            conStruct.Target_EnemyKeys    = new List<TargetData>() { new() { IsUseTriggerElement = true, }, };
            conStruct.ConfigSuc_Opt.Add(new ActiveNodeOption()
                                            {
                                                IsActive = false,
                                                Target_Node = new TargetData()
                                                                  { IsUseTriggerElement = true, },
                                            });
            conStruct.ConfigSuc_Opt.Add(new ActiveNodeOption()
                                            {
                                                IsActive = false,
                                                Target_Node = new TargetData()
                                                                  { TargetNpcKey = Role.Key, },
                                            });

            conStruct.ConfigEscape_Opt.Add(new BaseOption());
            conStruct.IsActiveAttack          = true;
            conStruct.IsRoleRelationTrigger   = true;
        }

        await conStruct.Enter(unit, true);

        // Marking the override UnActive after a death makes ActiveCheck fail from then on; a
        // surviving NPC keeps the relation available.
        if (Role.BattleRole.IsDeath && OverrideRelation != null)
        {
            OverrideRelation.State = MOD.ERecord.UnActive;
        }
    }
}
