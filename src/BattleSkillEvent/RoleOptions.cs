/*
 * Holds battle skill options: effects set up in the editor whose Run the battle system awaits with
 * the acting behaviour data and a parameter object, and whose OnClear undoes or passes on cleanup.
 * Options find roles through the inherited GetTargets, or by scanning the fight's ally list and
 * then its current-wave enemy list by config id. They then act on those roles through
 * BattleHelper, the fight content or the roles themselves. Some options hold other options and run
 * them in sequence. The puppet option swaps a target's pending action for a substitute skill, runs
 * it, then restores a cloned snapshot of the original action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

using GamePlayEvent;
using Sirenix.OdinInspector;
using MOD;
using Game;
using Game.SkillData;

namespace BattleSkillEvent
{
    /// <summary>
    /// Reads one value from the acting role and one from each target, counts the targets whose
    /// comparison passes, and runs the nested options once for each of them.
    /// </summary>
    [LabelText("根据数据对比结果生效对应次数的效果")]
    [HelpLink("https://docs.example/battle-skill-options#qAooo")]
    public class GetRoleValueCompareResultOption : BattleSkillBaseOption
    {
        [LabelText("目标类型")]
        public ETargetType TargetType;

        // 属性对比
        [LabelText("目标基础属性")]
        [ShowIf("@TargetSkill == EExploreSkill.None && TargetExtraAttr == ERoleExtraAttribute.None")]
        public EHeroAttribute TargetAttr;

        /// <summary>
        /// Together with TargetAttr above and TargetExtraAttr below, this selects the value read
        /// from each target. Run reads the first one that is not None, checking attribute, then
        /// skill, then extra attribute, and uses 0 when all three are None.
        /// </summary>
        [LabelText("目标技能")]
        [ShowIf("@TargetAttr == EHeroAttribute.None && TargetExtraAttr == ERoleExtraAttribute.None")]
        public EExploreSkill TargetSkill;

        [LabelText("目标额外属性")]
        [ShowIf("@TargetSkill == EExploreSkill.None && TargetAttr == EHeroAttribute.None")]
        public ERoleExtraAttribute TargetExtraAttr;

        /// <summary>
        /// The self-side trio follows the same rules as the target side: base attribute first, then
        /// skill, then extra attribute, and 0 when none is set.
        /// </summary>
        [LabelText("自身基础属性")]
        [ShowIf("@SelfSkill == EExploreSkill.None && SelfExtraAttr == ERoleExtraAttribute.None")]
        public EHeroAttribute SelfAttr;

        [LabelText("自身技能")]
        [ShowIf("@SelfAttr == EHeroAttribute.None && SelfExtraAttr == ERoleExtraAttribute.None")]
        public EExploreSkill SelfSkill;

        [LabelText("自身额外属性")]
        [ShowIf("@SelfSkill == EExploreSkill.None && SelfAttr == EHeroAttribute.None")]
        public ERoleExtraAttribute SelfExtraAttr;

        /// <summary>
        /// Passed to BattleHelper.CheckCompareResult with the self value as the first operand and
        /// the target value as the second.
        /// </summary>
        [LabelText("对比类型")]
        public ECompareType CompareType;

        /// <summary>
        /// Run treats this list as one block and runs it once per passing target; OnClear always
        /// forwards to every entry.
        /// </summary>
        [LabelText("效果配置")]
        public List<BattleSkillBaseOption> Opts = new List<BattleSkillBaseOption>();

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            List<BattleRole> targets = GetTargets(data, TargetType, param);
            // Stays 0 when there are no targets, so the nested options are skipped entirely.
            int passCount = 0;
            if (targets.Count > 0)
            {
                // Read once before the loop because it does not depend on the target.
                int selfValue = 0;
                if (SelfAttr != EHeroAttribute.None)
                {
                    selfValue = data.Self.Data.GetAttributeValue(SelfAttr);
                }
                else if (SelfSkill != EExploreSkill.None)
                {
                    selfValue = data.Self.Data.GetSkillValue(SelfSkill);
                }
                else if (SelfExtraAttr != ERoleExtraAttribute.None)
                {
                    selfValue = data.Self.Data.GetRoleExtraAttrValue(SelfExtraAttr);
                }

                for (int i = 0; i < targets.Count; i++)
                {
                    BattleRole role = targets[i];
                    int targetValue = 0;
                    if (TargetAttr != EHeroAttribute.None)
                    {
                        targetValue = role.Data.GetAttributeValue(TargetAttr);
                    }
                    else if (TargetSkill != EExploreSkill.None)
                    {
                        targetValue = role.Data.GetSkillValue(TargetSkill);
                    }
                    else if (TargetExtraAttr != ERoleExtraAttribute.None)
                    {
                        targetValue = role.Data.GetRoleExtraAttrValue(TargetExtraAttr);
                    }

                    // Each target adds at most 1, so passCount ranges from 0 to targets.Count.
                    if (BattleHelper.CheckCompareResult(CompareType, selfValue, targetValue))
                    {
                        passCount++;
                    }
                }
            }

            // Example: 3 targets, 2 pass, 2 nested options gives 2 rounds of both options in list
            // order, so 4 runs and 2 frame waits in total.
            if (passCount > 0 && Opts != null)
            {
                for (int i = 0; i < passCount; i++)
                {
                    for (int o = 0; o < Opts.Count; o++)
                    {
                        await Opts[o].Run(data, param);
                    }
                    // Each round ends by waiting for the end of the frame, so repeated rounds play
                    // on separate frames rather than all at once.
                    await new WaitForEndOfFrame();
                }
            }
        }

        /// <summary>
        /// Forwards cleanup to each nested option in list order, awaiting each one, whether or not
        /// Run ever executed them.
        /// </summary>
        public override async Task OnClear(BattleActiveBehaviorData data)
        {
            if (Opts != null && Opts.Count > 0)
            {
                for (int i = 0; i < Opts.Count; i++)
                {
                    await Opts[i].OnClear(data);
                }
            }
        }
    }

    /// <summary>
    /// Swaps the map model of one role in the current battle and then refreshes that role's HUD
    /// skill and order display.
    /// </summary>
    [LabelText("切换角色模型")]
    [HelpLink("https://docs.example/battle-skill-options#EiYHN")]
    public class SwitchRoleModelOption : BattleSkillBaseOption
    {
        [LabelText("技能使用者自身")]
        public bool IsSelf;

        [LabelText("指定角色id")]
        [ShowIf("@IsSelf == false")]
        [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
        public int CharacterId;  // 角色id

        [LabelText("人物模型名称")]
        [ValueDropdown("@MODHelper.EditorRoleModelNames")]
        public string RoleModelName;

        /// <summary>
        /// Hidden from the inspector and fixed to the role-model reference type; it is handed to
        /// BattleHelper.SwitchRoleModel together with RoleModelName.
        /// </summary>
        [HideInInspector]
        [LabelText("模型资源配置")]
        public PrefabResoureReference ModelReference = new PrefabResoureReference()
        {
            ReferenceType = EPrefabReferenceType.RoleModel,
        };

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // Does nothing outside battle, because the role lookups below go through the fight
            // content.
            if (!BattleHelper.IsInBattle)
            {
                return;
            }

            MOD_Entity_Role targetRole = null;
            BattleRole battleRole = null;
            if (IsSelf)
            {
                // The acting role is used only if it has both a model and a map model; otherwise
                // targetRole and battleRole stay null.
                if (data.Self != null && data.Self.Model != null && data.Self.Model.MapModel != null)
                {
                    targetRole = data.Self.Model.MapModel;
                    battleRole = data.Self;
                }
            }
            else
            {
                // 搜索战斗中的角色
                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                {
                    // Allies are searched before enemies, so an ally with the same config id wins,
                    // and the first match that has a map model ends the search.
                    BattleRole role = BattleHelper.FightContent.Allies[i];
                    if (role.Data.ConfigId == CharacterId && role.Model != null && role.Model.MapModel != null)
                    {
                        targetRole = role.Model.MapModel;
                        battleRole = role;
                        break;
                    }
                }
                // Only the current wave's enemies are searched, and only when no ally matched.
                if (targetRole == null)
                {
                    for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                    {
                        BattleRole role = BattleHelper.FightContent.CurWaveEnemies[i];
                        if (role.Data.ConfigId == CharacterId && role.Model != null && role.Model.MapModel != null)
                        {
                            targetRole = role.Model.MapModel;
                            battleRole = role;
                            break;
                        }
                    }
                }
            }

            // Called even when no role was found, so targetRole and battleRole can be null at this
            // point.
            await BattleHelper.SwitchRoleModel(targetRole, ModelReference, RoleModelName);

            // Checked again after the await so the HUD update is skipped if the battle has ended
            // or the panel no longer exists by then.
            if (BattleHelper.IsInBattle && UIBattlePanel.HasInstance)
            {
                await UIBattlePanel.Instance.UpdateRoleHUDSkillAndOrderShow(battleRole, false);
            }
        }
    }

    /// <summary>
    /// Creates or removes a display model, placed either in front of a chosen role or at an
    /// observer slot of the fight.
    /// </summary>
    [LabelText("生成展示用模型")]
    public class CreateShowModelOption : BattleSkillBaseOption
    {
        [TabGroup("模型配置")]
        [LabelText("使用已有角色")]
        public bool UseCurNpc;      // 是否使用已有的角色模型

        /// <summary>
        /// Used only when UseCurNpc is set; Run resolves it relative to the acting role's map model
        /// to find the role whose model is shown.
        /// </summary>
        [TabGroup("模型配置")]
        [LabelText("目标配置")]
        [ShowIf("@UseCurNpc == true")]
        public TargetData TargetData = new TargetData()
        {
            ShowType = TargetData.EShowType.Npc,
        };

        /// <summary>
        /// Passed to both create calls, including the UseCurNpc branch, where a role is supplied as
        /// well.
        /// </summary>
        [TabGroup("模型配置")]
        [ShowIf("@UseCurNpc == false")]
        [LabelText("模型索引")]
        public PrefabResoureReference ModelRes = new PrefabResoureReference()
        {
            ReferenceType = EPrefabReferenceType.RoleModel,
        };


        /// <summary>
        /// The placement flags are checked in order IsSelf, IsHero, then CharacterId.
        /// UseBattleObserverPos replaces role placement with an observer slot in the create and
        /// remove calls.
        /// </summary>
        [TabGroup("生成位置配置")]
        [LabelText("自身身前生成")]
        [ShowIf("@UseBattleObserverPos == false")]
        public bool IsSelf;

        [TabGroup("生成位置配置")]
        [LabelText("玩家身前生成")]
        [ShowIf("@IsSelf == false && UseBattleObserverPos == false")]
        public bool IsHero;

        [TabGroup("生成位置配置")]
        [LabelText("指定角色身前生成")]
        [ShowIf("@IsSelf == false && IsHero == false && UseBattleObserverPos == false")]
        [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
        public int CharacterId;          // 角色id


        [TabGroup("生成位置配置")]
        [LabelText("在战斗中的OB位生成")]
        [ShowIf("@IsSelf == false && IsHero == false")]
        public bool UseBattleObserverPos;    // 战斗中的OB位

        /// <summary>
        /// The same index selects the slot for both creating and removing an observer model.
        /// </summary>
        [TabGroup("生成位置配置")]
        [LabelText("OB位序号")]
        [ShowIf("@IsSelf == false && IsHero == false && UseBattleObserverPos == true")]
        public int ObserverPosIndex;

        [TabGroup("生成位置配置")]
        [LabelText("模型朝向")]
        public ERoleDir Dir;     // 生成角色的朝向

        [LabelText("生成后不显示")]
        public bool InvisibleOnCreate;    // 生成后不显示出来

        /// <summary>
        /// When set, Run only removes a model and ignores every create setting.
        /// </summary>
        [LabelText("是否移除")]
        public bool IsRemove;    // 是否移除

        // 展示角色效果
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // Does nothing outside battle, because every branch below goes through the fight
            // content.
            if (!BattleHelper.IsInBattle)
            {
                return;
            }

            // The anchor role is resolved even in observer mode, where the calls below do not use
            // it.
            BattleRole battleRole = null;
            if (IsSelf)
            {
                battleRole = data.Self;
            }
            else if (IsHero)
            {
                battleRole = BattleHelper.FightContent.Hero;
            }
            else
            {
                // List.Find returns null when no ally matches, which sends the search on to the
                // current-wave enemies; battleRole can still end up null.
                battleRole = BattleHelper.FightContent.Allies.Find(o => o.Data.ConfigId == CharacterId);
                if (battleRole == null)
                {
                    battleRole = BattleHelper.FightContent.CurWaveEnemies.Find(o => o.Data.ConfigId == CharacterId);
                }
            }

            if (IsRemove)
            {
                if (UseBattleObserverPos)
                {
                    // Removal at an observer slot depends only on the index, not on any role.
                    await BattleHelper.FightContent.RemoveObserverModel(ObserverPosIndex);
                }
                else
                {
                    await BattleHelper.FightContent.RemoveShowModel(battleRole);
                }
            }
            else if (UseCurNpc && TargetData != null)
            {
                // Assumes the acting role has a model with a map model, because it dereferences
                // both without a null check.
                MOD_Entity_Role role = TargetData.GetTargetRole(data.Self.Model.MapModel);
                if (role == null)
                {
                    // Logs and carries on, so the create call below receives a null role.
                    Debug.LogError("找不到对应角色");
                }
                if (UseBattleObserverPos)
                {
                    await BattleHelper.FightContent.CreateObserverModel(role, ModelRes, InvisibleOnCreate, Dir, ObserverPosIndex);
                }
                else
                {
                    await BattleHelper.FightContent.CreateShowModule(battleRole, role, ModelRes, InvisibleOnCreate, Dir);
                }
            }
            else if (ModelRes != null)
            {
                // Creates the model from ModelRes alone, with no source role, either at the
                // observer slot or for the anchor role.
                if (UseBattleObserverPos)
                {
                    await BattleHelper.FightContent.CreateObserverModel(null, ModelRes, InvisibleOnCreate, Dir, ObserverPosIndex);
                }
                else
                {
                    await BattleHelper.FightContent.CreateShowModule(battleRole, null, ModelRes, InvisibleOnCreate, Dir);
                }
            }
        }
    }

    /// <summary>
    /// Adds or removes a list of role tags on the targets and can reverse that change when the
    /// option is cleared.
    /// </summary>
    [LabelText("改变角色tag")]
    [HelpLink("https://docs.example/battle-skill-options#jYmZD")]
    public class ChangeRoleTagOption : BattleSkillBaseOption
    {
        [LabelText("目标类型")]
        public ETargetType TargetType;     // 要给予触发器 Tag的角色

        [LabelText("tag 列表")]
        public List<ERoleTag> Tags = new List<ERoleTag>();

        [LabelText("改变类型")]
        public EAddChangeMode ChangeType;

        /// <summary>
        /// When false, OnClear leaves the tags exactly as Run set them.
        /// </summary>
        [LabelText("清理时还原")]
        public bool RecoverOnRemove;

        // 改变效果
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            List<BattleRole> targets = GetTargets(data, TargetType, param);
            if (targets != null && Tags != null)
            {
                // Tags form the outer loop. Example: tags {T1, T2} and targets {A, B} apply A-T1,
                // B-T1, A-T2, B-T2. A ChangeType other than Add or Remove leaves every tag
                // unchanged.
                for (int tagIndex = 0; tagIndex < Tags.Count; tagIndex++)
                {
                    for (int targetIndex = 0; targetIndex < targets.Count; targetIndex++)
                    {
                        switch (ChangeType)
                        {
                            case EAddChangeMode.Add:
                                targets[targetIndex].AddRoleTag(Tags[tagIndex]);
                                break;
                            case EAddChangeMode.Remove:
                                targets[targetIndex].RemoveRoleTag(Tags[tagIndex]);
                                break;
                        }
                    }
                }
            }
        }

        public override async Task OnClear(BattleActiveBehaviorData data)
        {
            // Targets are resolved again at clear time with a null parameter object and the extra
            // flag set, instead of reusing the list from Run.
            List<BattleRole> targets = GetTargets(data, TargetType, null, true);
            // Applies the inverse of Run's change: tags that were added are removed, and tags that
            // were removed are added back.
            if (targets != null && Tags != null && RecoverOnRemove)
            {
                for (int tagIndex = 0; tagIndex < Tags.Count; tagIndex++)
                {
                    for (int targetIndex = 0; targetIndex < targets.Count; targetIndex++)
                    {
                        switch (ChangeType)
                        {
                            case EAddChangeMode.Add:
                                targets[targetIndex].RemoveRoleTag(Tags[tagIndex]);
                                break;
                            case EAddChangeMode.Remove:
                                targets[targetIndex].AddRoleTag(Tags[tagIndex]);
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Takes one weapon from each target and adds it to the acting role's items.
    /// </summary>
    [LabelText("夺取目标武器")]
    [HelpLink("https://docs.example/battle-skill-options#di0GV")]
    public class GetTargetWeaponOption : BattleSkillBaseOption
    {
        [LabelText("目标类型")]
        public ETargetType TargetType;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            List<BattleRole> targets = GetTargets(data, TargetType, param);
            if (targets.Count > 0)
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    BattleRole role = targets[i];
                    // Targets with no data or no weapons are skipped.
                    if (role.Data != null && role.Data.Weapons != null && role.Data.Weapons.Count > 0)
                    {
                        for (int weaponIndex = 0; weaponIndex < role.Data.Weapons.Count; weaponIndex++)
                        {
                            MOD_Dynamic_Item weapon = role.Data.Weapons[weaponIndex];
                            if (weapon != null)
                            {
                                // The weapon is removed before it is added. If the acting role's
                                // data is missing, the weapon is removed from the target and not
                                // added anywhere.
                                await weapon.RemoveItem(role);
                                if (data != null && data.Self != null && data.Self.Data != null)
                                {
                                    await data.Self.Data.AddItem(weapon, null, true, true, true, true, true);
                                }
                                // Stops after the first non-null weapon, so each target loses at
                                // most one weapon per run, the earliest one in its list.
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Has every source role run BattleHelper.StrickBackProcess against every target role other
    /// than itself, one pair at a time.
    /// </summary>
    [LabelText("反击效果")]
    [HelpLink("https://docs.example/battle-skill-options#RxkIb")]
    public class StrickBackOption : BattleSkillBaseOption
    {
        [LabelText("反击发起者类型")]
        public ETargetType SourceType;

        [LabelText("反击目标类型")]
        public ETargetType TargetType;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // Both lists are resolved from the same data and parameter object before any pair is
            // processed.
            List<BattleRole> sources = GetTargets(data, SourceType, param);
            List<BattleRole> targets = GetTargets(data, TargetType, param);
            if (sources.Count > 0 && targets.Count > 0)
            {
                for (int i = 0; i < sources.Count; i++)
                {
                    BattleRole source = sources[i];
                    for (int j = 0; j < targets.Count; j++)
                    {
                        BattleRole target = targets[j];
                        // Example: sources {A, B} and targets {B, C} run A→B, A→C, then B→C; the
                        // pair B→B is skipped.
                        if (source != target)
                        {
                            await BattleHelper.StrickBackProcess(source, target);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Takes over a single target's turn. It snapshots the target's pending action, forces one of
    /// two configured skills at a chosen opponent, and then restores the snapshot.
    /// </summary>
    [LabelText("傀儡控制效果（非通用效果）")]
    public class PuppetControlOption : BattleSkillBaseOption
    {
        /// <summary>
        /// PrioritySkill and BackupSkill are ids looked up among the target's own skills that have
        /// a config and are not monster skills.
        /// </summary>
        [LabelText("首选技能")]
        [ValueDropdown("@MODHelper.EditorRoleSkillIdList")]
        public int PrioritySkill;

        [LabelText("备用技能")]
        [ValueDropdown("@MODHelper.EditorRoleSkillIdList")]
        public int BackupSkill;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // Works only with exactly one target in the behaviour data.
            if (data == null || data.Targets == null || data.Targets.Count != 1)
            {
                return;
            }

            // Key under which a skip-dice record is added for the forced skill and removed
            // afterwards. It stays empty when the acting behaviour has neither skill data nor
            // magic data.
            string sourceKey = "";
            if (data.BattleSkillData != null)
            {
                sourceKey = data.BattleSkillData.SourceKey;
            }
            else if (data.MagicData != null)
            {
                sourceKey = data.MagicData.SourceKey;
            }

            BattleRole curTarget = data.Targets[0];

            BattleRole atkTarget = null;

            EBattleActionType actionType = EBattleActionType.None;
            BattleSkillData battleSkillData = null;
            MagicSkillData magicData = null;
            ETargetSelect targetSelectType = ETargetSelect.None;
            List<BattleRole> targets = new List<BattleRole>();

            // A snapshot is taken only when the target's action is unfinished and holds either a
            // skill or a magic.
            if (curTarget.CurrentBehaviourData != null && curTarget.CurrentBehaviourData.ActionFinish == false &&
                (
                curTarget.CurrentBehaviourData.BattleSkillData != null ||
                curTarget.CurrentBehaviourData.MagicData != null
                ))
            {
                actionType = curTarget.CurrentBehaviourData.ActionType;
                if (curTarget.CurrentBehaviourData.BattleSkillData != null)
                {
                    // The Config is cloned on its own and assigned to the cloned skill; the magic
                    // branch below does the same.
                    battleSkillData = GameHelper.Clone(curTarget.CurrentBehaviourData.BattleSkillData);
                    battleSkillData.Config = GameHelper.Clone(curTarget.CurrentBehaviourData.BattleSkillData.Config);
                }
                if (curTarget.CurrentBehaviourData.MagicData != null)
                {
                    magicData = GameHelper.Clone(curTarget.CurrentBehaviourData.MagicData);
                    magicData.Config = GameHelper.Clone(curTarget.CurrentBehaviourData.MagicData.Config);
                }
                targetSelectType = curTarget.CurrentBehaviourData.TargetSelectType;
                // The pending targets are copied into a local list before the behaviour data is
                // cleared further down.
                targets.AddRange(curTarget.CurrentBehaviourData.Targets);
            }

            // A target on the acting role's side that is not charmed attacks its own opponents. An
            // ally target takes the first living current-wave enemy, and an enemy target takes the
            // last living ally. Otherwise the target turns on its own side.
            if (curTarget.IsAlly == data.Self.IsAlly && !curTarget.HaveRoleTag(ERoleTag.BeCharmed))
            {
                if (curTarget.IsAlly)
                {
                    List<BattleNpcRole> enemies = BattleHelper.FightContent.CurWaveEnemies.Where((o) => { return o.IsDeath == false; }).ToList();
                    if (enemies.Count > 0)
                    {
                        atkTarget = enemies[0];
                    }
                }
                else
                {
                    List<BattleRole> allies = BattleHelper.FightContent.Allies.Where((o) => { return o.IsDeath == false; }).ToList();
                    if (allies.Count > 0)
                    {
                        atkTarget = allies[allies.Count - 1];
                    }
                }
            }
            else
            {
                if (curTarget.IsAlly)
                {
                    List<BattleRole> allies = BattleHelper.FightContent.Allies.Where((o) => { return o.IsDeath == false; }).ToList();
                    if (allies.Count > 0)
                    {
                        atkTarget = allies[allies.Count - 1];
                    }
                }
                else
                {
                    // An enemy target turning on its side skips itself and takes the first other
                    // living current-wave enemy.
                    List<BattleNpcRole> enemies = BattleHelper.FightContent.CurWaveEnemies.Where((o) => { return o.IsDeath == false && o != curTarget; }).ToList();
                    if (enemies.Count > 0)
                    {
                        atkTarget = enemies[0];
                    }
                }
            }

            bool hasNewSkill = false;

            BattleSkillData newSkill = curTarget.Data.BattleSkills.Find((o) =>
            {
                return o.Config != null && o.IsMonsterSkill == false && o.Id == PrioritySkill;
            });
            if (newSkill != null)
            {
                // With no checks, pass stays true. When AnyCheckReach is false, the first failing
                // check rejects the skill. When it is true, every check runs and one reached check
                // is enough. Example: checks [fail, reach] with AnyCheckReach true are accepted,
                // and with AnyCheckReach false they are rejected at the first check.
                bool pass = true;
                bool anyCheckReachResult = false;
                if (newSkill.Config.ShowCheck != null)
                {
                    for (int i = 0; i < newSkill.Config.ShowCheck.Count; i++)
                    {
                        BattleSkillBaseCheck d = newSkill.Config.ShowCheck[i];
                        if (d.IsReach(curTarget) == false)
                        {
                            pass = false;
                            if (newSkill.Config.AnyCheckReach == false)
                            {
                                break;
                            }
                        }
                        else
                        {
                            anyCheckReachResult = true;
                        }
                    }
                }

                if (pass || (newSkill.Config.AnyCheckReach && anyCheckReachResult))
                {
                    hasNewSkill = true;
                    // The skip-dice record is added only for an accepted skill, keyed by
                    // sourceKey.
                    curTarget.AddBattleSkillSkipDiceRecord(sourceKey, newSkill.Id, false, newSkill.IsMonsterSkill);
                }
                else
                {
                    hasNewSkill = false;
                }
            }
            else
            {
                hasNewSkill = false;
            }

            // The backup skill is tried only when the priority skill is missing or rejected, using
            // the same check rules.
            if (!hasNewSkill)
            {
                newSkill = curTarget.Data.BattleSkills.Find((o) =>
                {
                    return o.Config != null && o.IsMonsterSkill == false && o.Id == BackupSkill;
                });
                if (newSkill != null)
                {
                    bool pass = true;
                    bool anyCheckReachResult = false;
                    if (newSkill.Config.ShowCheck != null)
                    {
                        for (int i = 0; i < newSkill.Config.ShowCheck.Count; i++)
                        {
                            BattleSkillBaseCheck d = newSkill.Config.ShowCheck[i];
                            if (d.IsReach(curTarget) == false)
                            {
                                pass = false;
                                if (newSkill.Config.AnyCheckReach == false)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                anyCheckReachResult = true;
                            }
                        }
                    }

                    if (pass || (newSkill.Config.AnyCheckReach && anyCheckReachResult))
                    {
                        hasNewSkill = true;
                        curTarget.AddBattleSkillSkipDiceRecord(sourceKey, newSkill.Id, false, newSkill.IsMonsterSkill);
                    }
                    else
                    {
                        hasNewSkill = false;
                    }
                }
            }

            // The target acts only if a skill was accepted and an opponent was found. Its
            // behaviour data is cleared, loaded with the new skill and its current valid target
            // type, aimed at the single opponent, and run.
            if (hasNewSkill && atkTarget != null)
            {
                await curTarget.CurrentBehaviourData.Clear();
                await curTarget.CurrentBehaviourData.EquipSkill(newSkill);
                newSkill.UpdateValidTargetSelectData(curTarget);
                TargetSelectData newTargetSelectData = newSkill.CurValidTargetSelectData;
                curTarget.CurrentBehaviourData.TargetSelectType = newTargetSelectData.TargetType;
                curTarget.CurrentBehaviourData.ActionType = newSkill.Config.ActionType;
                curTarget.CurrentBehaviourData.Targets.Add(atkTarget);
                await curTarget.CurrentBehaviourData.Run();
            }

            // Removed whether or not a record was added above.
            curTarget.RemoveBattleSkillSkipDiceRecord(sourceKey);

            // Restores the snapshot taken before the takeover. If both a skill and a magic were
            // cloned, only the skill is equipped again. Target type, action type and targets are
            // reapplied from the saved values.
            if (battleSkillData != null || magicData != null)
            {
                await curTarget.CurrentBehaviourData.Clear();
                if (battleSkillData != null)
                {
                    await curTarget.CurrentBehaviourData.EquipSkill(battleSkillData);
                }
                else if (magicData != null)
                {
                    await curTarget.CurrentBehaviourData.EquipMagic(magicData);
                }
                curTarget.CurrentBehaviourData.TargetSelectType = targetSelectType;
                curTarget.CurrentBehaviourData.ActionType = actionType;
                curTarget.CurrentBehaviourData.Targets.AddRange(targets);
            }
        }
    }

}
