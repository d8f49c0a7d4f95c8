/*
 * Defines the base for buff option components: async hooks that a buff calls when it is enabled,
 * acted on, disabled or removed, and a shared resolver that turns a target-type setting into a
 * list of battle roles. OnEnable and OnDisable forward to OnAction and OnRemove, so a subclass can
 * override those two and get both paths. GetTargets reads global battle state through
 * BattleHelper: whether a fight is running, its allies, the current wave of enemies, the fight and
 * scene heroes, and team lists. It also reads per-buff lists such as marked, filtered, attacking
 * and hit roles. Each case is tuned by a BuffTargetAdditionalData instance carrying a death
 * filter, a buff id, tag settings and character ids.
 */
using BestHTTP;
using Game;
using Rewired;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using ES3Types;
using Sirenix.Serialization;

namespace MOD
{
    /// <summary>
    /// BUFF功能组件
    /// </summary>
    public class BaseBuffOption : MOD_ES3Data
    {
        /// <summary>
        /// Hidden from the inspector by its attribute and not read by any method in this class.
        /// </summary>
        [HideInInspector]
        public string SourceKey;

        /// <summary>
        /// Hook for the buff's effect on the target; the base version does nothing and completes at
        /// once. paramArgs defaults to null, so an override has to cope with a missing argument
        /// array. OnEnable also routes here through a virtual call, so an override of this method
        /// is what runs on enable too.
        /// </summary>
        public virtual async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {

        }

        /// <summary>
        /// Hook for undoing the effect, empty in the base class. OnDisable forwards here, so
        /// cleanup written in an override runs on both removal and disable unless OnDisable itself
        /// is overridden.
        /// </summary>
        public virtual async Task OnRemove(BuffData buff, BattleRole target)
        {

        }

        /// <summary>
        /// Enabling reuses OnAction with the same arguments. Awaiting it keeps OnEnable from
        /// completing until the action has finished, so a caller that awaits OnEnable sees the
        /// effect already applied.
        /// </summary>
        public virtual async Task OnEnable(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            await OnAction(buff, target, paramArgs);
        }

        /// <summary>
        /// Mirror of OnEnable for the removal side: a subclass that overrides only OnRemove gets
        /// the same cleanup when the option is disabled.
        /// </summary>
        public virtual async Task OnDisable(BuffData buff, BattleRole target)
        {
            await OnRemove(buff, target);
        }

        /// <summary>
        /// Choices for which roles GetTargets returns, shown in the editor by their LabelText
        /// names. Members have no explicit values, so each one's number is its position counted
        /// from 0. Appending new members at the end, as with RandomNotDeadAlly, leaves earlier
        /// numbers unchanged, while inserting one in the middle would shift every member after it.
        /// </summary>
        public enum EBuffOptionTargetType
        {
            /// <summary>
            /// Returns only the role the buff sits on.
            /// </summary>
            [LabelText("buff 目标")]
            BuffTarget,

            /// <summary>
            /// AllAlly and AllEnemy are resolved relative to the buff target's side, and that side
            /// flips when the target is charmed or grabbed.
            /// </summary>
            [LabelText("所有友方(允许魅惑)")]
            AllAlly,
            [LabelText("所有敌方(允许魅惑)")]
            AllEnemy,
            [LabelText("所有角色")]
            AllRoles,
            /// <summary>
            /// The IncludeBackup variants add team-list entries as well as fight allies; the
            /// ExceptHero and ExceptSelf variants leave out the scene hero or the buff target.
            /// </summary>
            [LabelText("所有友方-包含随行")]
            AllAllyIncludeBackup,
            [LabelText("所有非玩家友方-包含随行")]
            AllAllyExceptHero,
            [LabelText("玩家")]
            Hero,
            /// <summary>
            /// SpecificTag and SpecificCharacterId search both sides, whichever side the buff
            /// target is on, and never check death.
            /// </summary>
            [LabelText("特定tag角色")]
            SpecificTag,
            [LabelText("特定角色id")]
            SpecificCharacterId,

            [LabelText("标记角色")]
            MarkedRoles,
            [LabelText("当前战斗技能选定的所有目标")]
            SkillTargets,
            [LabelText("筛选器筛选出的目标")]
            FilterTargets,
            /// <summary>
            /// The ExceptCharm variants decide the side from IsAlly alone, ignoring charm and grab.
            /// </summary>
            [LabelText("所有友方(忽略魅惑)")]
            AllAllyExceptCharm,
            [LabelText("所有敌方(忽略魅惑)")]
            AllEnemyExceptCharm,
            [LabelText("当前行动角色")]
            CurActionRole,
            /// <summary>
            /// The random choices draw only from living roles and ignore IncludeDeath.
            /// </summary>
            [LabelText("随机未倒下敌方")]
            RandomNotDeadEnemy,
            /// <summary>
            /// Filled only from the buff's own AttackRole field, so the result is empty whenever
            /// that field has not been set.
            /// </summary>
            [LabelText("当前进行攻击的角色(当前仅响应受击和攻击命中的触发节点)")]
            AttackRole,
            [LabelText("当前行动中的检定目标")]
            CurDiceTargets,
            [LabelText("当前受到攻击的角色(当前仅响应受击和攻击命中的触发节点)")]
            BeHitRole,
            [LabelText("敌我随机（包含自身）")]
            AllRandom,
            /// <summary>
            /// Picks by PositionInBattle, taking the highest value on the ally side but the lowest
            /// on the enemy side.
            /// </summary>
            [LabelText("最前方的友方")]
            FrontAlly,
            /// <summary>
            /// Both BuffLayer choices compare layer counts of the buff named by BuffId in the
            /// additional data.
            /// </summary>
            [LabelText("敌方BUFF最高层数")]
            BuffLayerMost,
            [LabelText("敌方BUFF最低层数")]
            BuffLayerLeast,
            [LabelText("所有非玩家友方-不包含随行")]
            AllAllyExceptHeroAndBackUp,
            [LabelText("所有除自身外的其他友方-包含随行")]
            AllAllyExceptSelf,
            [LabelText("敌方随机")]
            RandomEnemy,
            [LabelText("当前未行动的所有敌方")]
            AllActionUnCompleteEnemy,
            [LabelText("所有除自身外的其他友方-不包含随行")]
            AllAllyExceptSelfAndBackUp,
            [LabelText("随机未倒下友方")]
            RandomNotDeadAlly,
        }

        /// <summary>
        /// Resolves targetType into a new list on each call. Most cases are relative to
        /// buffTarget's side: a role whose IsAlly is true treats FightContent.Allies as its own
        /// side and CurWaveEnemies as the other. Several cases fall back to team lists when
        /// BattleHelper.IsInBattle is false, and the rest return nothing outside a fight. Every
        /// enum member has a case; a value outside the enum falls through and gives an empty list.
        /// buff and targetAddData may be null for cases that do not read them, but the BuffLayer
        /// cases read targetAddData.BuffId.
        /// </summary>
        public List<BattleRole> GetTargets(BuffData buff, BattleRole buffTarget, EBuffOptionTargetType targetType, BuffTargetAdditionalData targetAddData)
        {
            // A null buff target returns an empty list before any case runs, so the cases below
            // can read buffTarget's members directly.
            if (buffTarget == null)
            {
                return new List<BattleRole>();
            }
            var targets = new List<BattleRole>();
            // True when the buff target is charmed or grabbed. The charm-aware cases use it to
            // swap which side counts as the target's own.
            bool isCharmOrGrabba = buffTarget.HaveRoleTag(ERoleTag.BeCharmed) || buffTarget.IsGrabbed;
            // Dead roles are skipped unless the additional data asks to include them, and null
            // data means they are skipped. Only the group cases that test this flag honour it; the
            // other cases either always drop dead roles or never check death at all.
            bool includeDeath = targetAddData != null && targetAddData.IncludeDeath;
            switch (targetType)
            {
                case EBuffOptionTargetType.BuffTarget:
                    targets.Add(buffTarget);
                    break;
                case EBuffOptionTargetType.AllAlly:
                    // The condition is an exclusive-or of IsAlly and the charm/grab flag: the
                    // target counts as friendly when it is an ally and not charmed, or an enemy
                    // that is charmed. Example: a charmed ally gives true XOR true = false, so
                    // AllAlly returns the current wave's enemies, the side it now fights for.
                    if (buffTarget.IsAlly && !isCharmOrGrabba || !buffTarget.IsAlly && isCharmOrGrabba)
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            foreach (var allyRole in BattleHelper.FightContent.Allies)
                            {
                                if (!allyRole.IsDeath || includeDeath)
                                {
                                    targets.Add(allyRole);
                                }
                            }
                        }
                        else
                        {
                            // Outside a fight the friendly side uses the hero team list whole,
                            // without the death filter.
                            targets.AddRange(BattleHelper.GetHeroTeamRoleList());
                        }
                    }
                    else
                    {
                        // The enemy-side branch has no out-of-battle fallback, so outside a fight
                        // it adds nothing.
                        if (BattleHelper.IsInBattle)
                        {
                            foreach (var enemyRole in BattleHelper.FightContent.CurWaveEnemies)
                            {
                                if (!enemyRole.IsDeath || includeDeath)
                                {
                                    targets.Add(enemyRole);
                                }
                            }
                        }
                    }
                    break;
                case EBuffOptionTargetType.AllEnemy:
                    // Same side test as AllAlly with the lists swapped: a friendly target gets the
                    // current wave's enemies, otherwise the allies. Neither branch has an
                    // out-of-battle fallback.
                    if (buffTarget.IsAlly && !isCharmOrGrabba || !buffTarget.IsAlly && isCharmOrGrabba)
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            foreach (var enemyRole in BattleHelper.FightContent.CurWaveEnemies)
                            {
                                if (!enemyRole.IsDeath || includeDeath)
                                {
                                    targets.Add(enemyRole);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            foreach (var allyRole in BattleHelper.FightContent.Allies)
                            {
                                if (!allyRole.IsDeath || includeDeath)
                                {
                                    targets.Add(allyRole);
                                }
                            }
                        }
                    }
                    break;
                // Collects roles on the opposing side whose action this turn has not finished,
                // using the same charm-aware side test as AllEnemy.
                case EBuffOptionTargetType.AllActionUnCompleteEnemy:
                    if (buffTarget.IsAlly && !isCharmOrGrabba || !buffTarget.IsAlly && isCharmOrGrabba)
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                var enemyRole = BattleHelper.FightContent.CurWaveEnemies[i];
                                var data = enemyRole.CurrentBehaviourData;
                                // A role qualifies when it has no behaviour data, when that data
                                // carries neither a battle skill nor magic, or when the behaviour
                                // is not yet completed. Only a completed skill or magic action
                                // excludes it. The death filter applies after this test.
                                if ((data == null || (data.BattleSkillData == null && data.MagicData == null)) || !data.IsCompleted)
                                {
                                    if (!enemyRole.IsDeath || includeDeath)
                                    {
                                        targets.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                var allyRole = BattleHelper.FightContent.Allies[i];
                                var data = allyRole.CurrentBehaviourData;
                                if ((data == null || (data.BattleSkillData == null && data.MagicData == null)) || !data.IsCompleted)
                                {
                                    if (!allyRole.IsDeath || includeDeath)
                                    {
                                        targets.Add(BattleHelper.FightContent.Allies[i]);
                                    }
                                }
                            }
                        }
                    }
                    break;
                // Like AllAlly, but the side comes from IsAlly alone, so a charmed or grabbed
                // target still gets its original side's roles, including the hero team list
                // outside a fight.
                case EBuffOptionTargetType.AllAllyExceptCharm:
                    if (buffTarget.IsAlly)
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            foreach (var allyRole in BattleHelper.FightContent.Allies)
                            {
                                if (!allyRole.IsDeath || includeDeath)
                                {
                                    targets.Add(allyRole);
                                }
                            }
                        }
                        else
                        {
                            targets.AddRange(BattleHelper.GetHeroTeamRoleList());
                        }
                    }
                    else
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            foreach (var enemyRole in BattleHelper.FightContent.CurWaveEnemies)
                            {
                                if (!enemyRole.IsDeath || includeDeath)
                                {
                                    targets.Add(enemyRole);
                                }
                            }
                        }
                    }
                    break;
                // Like AllEnemy, with the side taken from IsAlly alone and charm ignored; returns
                // nothing outside a fight.
                case EBuffOptionTargetType.AllEnemyExceptCharm:
                    if (buffTarget.IsAlly)
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            foreach (var enemyRole in BattleHelper.FightContent.CurWaveEnemies)
                            {
                                if (!enemyRole.IsDeath || includeDeath)
                                {
                                    targets.Add(enemyRole);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            foreach (var allyRole in BattleHelper.FightContent.Allies)
                            {
                                if (!allyRole.IsDeath || includeDeath)
                                {
                                    targets.Add(allyRole);
                                }
                            }
                        }
                    }
                    break;
                // In a fight, both sides are taken, allies first and then enemies, each with the
                // death filter. Outside a fight only the hero team list is used, since no enemies
                // exist there.
                case EBuffOptionTargetType.AllRoles:
                    if (BattleHelper.IsInBattle)
                    {
                        foreach (var allyRole in BattleHelper.FightContent.Allies)
                        {
                            if (!allyRole.IsDeath || includeDeath)
                            {
                                targets.Add(allyRole);
                            }
                        }
                        foreach (var enemyRole in BattleHelper.FightContent.CurWaveEnemies)
                        {
                            if (!enemyRole.IsDeath || includeDeath)
                            {
                                targets.Add(enemyRole);
                            }
                        }
                    }
                    else
                    {
                        targets.AddRange(BattleHelper.GetHeroTeamRoleList());
                    }
                    break;
                // For a friendly target, the scene hero and the whole team list are added first,
                // in and out of battle, with no death check. In battle, fight allies are then
                // appended only if not already present. An enemy target gets the current wave's
                // enemies, and only in battle.
                case EBuffOptionTargetType.AllAllyIncludeBackup:
                    if (buffTarget.IsAlly)
                    {
                        targets.Add(BattleHelper.SceneHeroInfo);
                        targets.AddRange(BattleHelper.GetAllTeamRoleList());
                        if (BattleHelper.IsInBattle)
                        {
                            foreach (var allyRole in BattleHelper.FightContent.Allies)
                            {
                                // Contains compares against the hero and team entries added above,
                                // so a role that is both in the team and in the fight appears
                                // once.
                                if ((!allyRole.IsDeath || includeDeath) && !targets.Contains(allyRole))
                                {
                                    targets.Add(allyRole);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            foreach (var enemyRole in BattleHelper.FightContent.CurWaveEnemies)
                            {
                                if (!enemyRole.IsDeath || includeDeath)
                                {
                                    targets.Add(enemyRole);
                                }
                            }
                        }
                    }
                    break;
                case EBuffOptionTargetType.AllAllyExceptHero:
                    if (buffTarget.IsAlly)
                    {
                        // Outside the battle loop, the team list is taken as it is. Inside battle,
                        // the scene hero is left out by reference, and roles already taken from
                        // the team list are not added again.
                        targets.AddRange(BattleHelper.GetAllTeamRoleList());
                        if (BattleHelper.IsInBattle)
                        {
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                var allyRole = BattleHelper.FightContent.Allies[i];
                                if ((!allyRole.IsDeath || includeDeath) && allyRole != BattleHelper.SceneHeroInfo && !targets.Contains(allyRole))
                                {
                                    targets.Add(allyRole);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Enemy side: the current wave's enemies other than the scene hero, with
                        // the death filter. No duplicate check is needed because they come from a
                        // single list.
                        if (BattleHelper.IsInBattle)
                        {
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                var enemyRole = BattleHelper.FightContent.CurWaveEnemies[i];
                                if ((!enemyRole.IsDeath || includeDeath) && enemyRole != BattleHelper.SceneHeroInfo)
                                {
                                    targets.Add(enemyRole);
                                }
                            }
                        }
                    }
                    break;
                // Ignores buffTarget's side: in battle it takes the fight's hero, otherwise the
                // scene hero, each added without a null or death check.
                case EBuffOptionTargetType.Hero:
                    if (BattleHelper.IsInBattle)
                    {
                        targets.Add(BattleHelper.FightContent.Hero);
                    }
                    else
                    {
                        targets.Add(BattleHelper.SceneHeroInfo);
                    }
                    break;
                case EBuffOptionTargetType.SpecificTag:
                    // Needs a running fight and additional data; when Tags is null nothing is
                    // added.
                    if (BattleHelper.IsInBattle && targetAddData != null)
                    {
                        BuffSpecificTagData tagData = targetAddData.SpecificTagData;
                        if (tagData.Tags != null)
                        {
                            // Not inverts the selection. First, every role that carries any listed
                            // tag goes into an exclusion list; then every ally and enemy outside
                            // that list is returned. Example: with tags {A, B}, a role having only
                            // B is excluded and a role having neither is returned.
                            if (tagData.Not)
                            {
                                List<BattleRole> specificTags = new List<BattleRole>();
                                for (int i = 0; i < tagData.Tags.Count; i++)
                                {
                                    ERoleTag tag = tagData.Tags[i];
                                    for (int j = 0; j < BattleHelper.FightContent.Allies.Count; j++)
                                    {
                                        BattleRole allyRole = BattleHelper.FightContent.Allies[j];
                                        if (allyRole.HaveRoleTag(tag) && !specificTags.Contains(allyRole))
                                        {
                                            specificTags.Add(allyRole);
                                        }
                                    }
                                    for (int j = 0; j < BattleHelper.FightContent.CurWaveEnemies.Count; j++)
                                    {
                                        BattleNpcRole enemyRole = BattleHelper.FightContent.CurWaveEnemies[j];
                                        if (enemyRole.HaveRoleTag(tag) && !specificTags.Contains(enemyRole))
                                        {
                                            specificTags.Add(enemyRole);
                                        }
                                    }
                                }
                                // The Contains check on targets keeps a role that appears in both
                                // fight lists from being added twice.
                                for (int j = 0; j < BattleHelper.FightContent.Allies.Count; j++)
                                {
                                    BattleRole allyRole = BattleHelper.FightContent.Allies[j];
                                    if (!specificTags.Contains(allyRole) && !targets.Contains(allyRole))
                                    {
                                        targets.Add(allyRole);
                                    }
                                }
                                for (int j = 0; j < BattleHelper.FightContent.CurWaveEnemies.Count; j++)
                                {
                                    BattleNpcRole enemyRole = BattleHelper.FightContent.CurWaveEnemies[j];
                                    if (!specificTags.Contains(enemyRole) && !targets.Contains(enemyRole))
                                    {
                                        targets.Add(enemyRole);
                                    }
                                }
                            }
                            else
                            {
                                // Union of roles having any listed tag. The order is by tag, and
                                // within each tag allies come before enemies; Contains keeps a
                                // role that has two listed tags from appearing twice.
                                for (int i = 0; i < tagData.Tags.Count; i++)
                                {
                                    ERoleTag tag = tagData.Tags[i];
                                    for (int j = 0; j < BattleHelper.FightContent.Allies.Count; j++)
                                    {
                                        BattleRole allyRole = BattleHelper.FightContent.Allies[j];
                                        if (allyRole.HaveRoleTag(tag) && !targets.Contains(allyRole))
                                        {
                                            targets.Add(allyRole);
                                        }
                                    }
                                    for (int j = 0; j < BattleHelper.FightContent.CurWaveEnemies.Count; j++)
                                    {
                                        BattleNpcRole enemyRole = BattleHelper.FightContent.CurWaveEnemies[j];
                                        if (enemyRole.HaveRoleTag(tag) && !targets.Contains(enemyRole))
                                        {
                                            targets.Add(enemyRole);
                                        }
                                    }
                                }
                            }

                        }
                    }
                    break;
                case EBuffOptionTargetType.SpecificCharacterId:
                    // Matches roles on both sides whose Data.ConfigId equals a listed id, skipping
                    // roles with no Data. Results are ordered by the id list, and Contains
                    // prevents duplicates when an id repeats. Death is not checked.
                    if (BattleHelper.IsInBattle && targetAddData != null)
                    {
                        var ids = targetAddData.CharacterIds;
                        if (ids != null)
                        {
                            for (int i = 0; i < ids.Count; i++)
                            {
                                int id = ids[i];
                                for (int j = 0; j < BattleHelper.FightContent.Allies.Count; j++)
                                {
                                    BattleRole allyRole = BattleHelper.FightContent.Allies[j];
                                    if (allyRole.Data != null && allyRole.Data.ConfigId == id && !targets.Contains(allyRole))
                                    {
                                        targets.Add(allyRole);
                                    }
                                }
                                for (int j = 0; j < BattleHelper.FightContent.CurWaveEnemies.Count; j++)
                                {
                                    BattleNpcRole enemyRole = BattleHelper.FightContent.CurWaveEnemies[j];
                                    if (enemyRole.Data != null && enemyRole.Data.ConfigId == id && !targets.Contains(enemyRole))
                                    {
                                        targets.Add(enemyRole);
                                    }
                                }
                            }
                        }
                    }
                    break;
                case EBuffOptionTargetType.MarkedRoles:
                    // Returns the buff's marked roles as stored, with no battle, side or death
                    // check.
                    if (buff != null && buff.MarkedRoles != null && buff.MarkedRoles.Count > 0)
                    {
                        targets.AddRange(buff.MarkedRoles);
                    }
                    break;
                case EBuffOptionTargetType.SkillTargets:
                    // Uses the targets of the buff target's current behaviour as stored, even
                    // outside a fight and including dead roles.
                    if (buffTarget != null && buffTarget.CurrentBehaviourData != null && buffTarget.CurrentBehaviourData.Targets != null)
                    {
                        targets.AddRange(buffTarget.CurrentBehaviourData.Targets);
                    }
                    break;
                case EBuffOptionTargetType.FilterTargets:
                    // Returns the buff's filter roles unchanged, with no further filtering.
                    if (buff != null && buff.FilterRoles != null && buff.FilterRoles.Count > 0)
                    {
                        targets.AddRange(buff.FilterRoles);
                    }
                    break;
                case EBuffOptionTargetType.CurActionRole:
                    {
                        // The role whose turn is currently running in the fight; empty outside a
                        // fight or when none is set.
                        if (BattleHelper.IsInBattle && BattleHelper.FightContent.CurActionRole != null)
                        {
                            targets.Add(BattleHelper.FightContent.CurActionRole);
                        }
                    }
                    break;
                // Picks one living role from the side opposite buffTarget's IsAlly, ignoring charm
                // and IncludeDeath. The index comes from BattleHelper.RandomRange with bounds 0
                // and the candidate count. When no candidate is alive, nothing is added.
                case EBuffOptionTargetType.RandomNotDeadEnemy:
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            List<BattleRole> roles = new List<BattleRole>();
                            if (buffTarget.IsAlly)
                            {
                                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    if (!BattleHelper.FightContent.CurWaveEnemies[i].IsDeath)
                                    {
                                        roles.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    if (!BattleHelper.FightContent.Allies[i].IsDeath)
                                    {
                                        roles.Add(BattleHelper.FightContent.Allies[i]);
                                    }
                                }
                            }
                            if (roles.Count > 0)
                            {
                                targets.Add(roles[BattleHelper.RandomRange(0, roles.Count)]);
                            }

                        }
                    }
                    break;
                // Same draw as RandomNotDeadEnemy, but from buffTarget's own side.
                case EBuffOptionTargetType.RandomNotDeadAlly:
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            List<BattleRole> roles = new List<BattleRole>();
                            if (buffTarget.IsAlly)
                            {
                                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    if (!BattleHelper.FightContent.Allies[i].IsDeath)
                                    {
                                        roles.Add(BattleHelper.FightContent.Allies[i]);
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    if (!BattleHelper.FightContent.CurWaveEnemies[i].IsDeath)
                                    {
                                        roles.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                    }
                                }
                            }
                            if (roles.Count > 0)
                            {
                                targets.Add(roles[BattleHelper.RandomRange(0, roles.Count)]);
                            }

                        }
                    }
                    break;
                case EBuffOptionTargetType.AttackRole:
                    // Reads the buff's AttackRole; empty when the buff or that field is null.
                    if (buff != null && buff.AttackRole != null)
                    {
                        targets.Add(buff.AttackRole);
                    }
                    break;
                case EBuffOptionTargetType.BeHitRole:
                    // Reads the buff's BeHitRole; empty when the buff or that field is null.
                    if (buff != null && buff.BeHitRole != null)
                    {
                        targets.Add(buff.BeHitRole);
                    }
                    break;
                case EBuffOptionTargetType.CurDiceTargets:
                    // Returns the living roles among the current behaviour's dice check targets.
                    // Unlike most cases it has no IsInBattle check and ignores IncludeDeath.
                    if (buffTarget.CurrentBehaviourData != null && buffTarget.CurrentBehaviourData.CurDiceCheckTargets != null)
                    {
                        for (int i = 0; i < buffTarget.CurrentBehaviourData.CurDiceCheckTargets.Count; i++)
                        {
                            if (!buffTarget.CurrentBehaviourData.CurDiceCheckTargets[i].IsDeath)
                            {
                                targets.Add(buffTarget.CurrentBehaviourData.CurDiceCheckTargets[i]);
                            }
                        }
                    }
                    break;
                // Draws one living role from both sides together, so buffTarget itself can be
                // chosen. Allies are listed before enemies, which fixes which index maps to which
                // role.
                case EBuffOptionTargetType.AllRandom:
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            List<BattleRole> roles = new List<BattleRole>();
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                if (!BattleHelper.FightContent.Allies[i].IsDeath)
                                {
                                    roles.Add(BattleHelper.FightContent.Allies[i]);
                                }
                            }
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                if (!BattleHelper.FightContent.CurWaveEnemies[i].IsDeath)
                                {
                                    roles.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                }
                            }
                            if (roles.Count > 0)
                            {
                                targets.Add(roles[BattleHelper.RandomRange(0, roles.Count)]);
                            }

                        }
                    }
                    break;
                // Sorts living roles by PositionInBattle in ascending order. For allies the last,
                // highest position is taken; for enemies the first, lowest one. Example: allies at
                // 0, 1, 2 give the one at 2, and enemies at 0, 1, 2 give the one at 0. List.Sort
                // is not stable, so roles with equal positions have no fixed winner.
                case EBuffOptionTargetType.FrontAlly:
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            if (buffTarget.IsAlly)
                            {
                                List<BattleRole> roles = BattleHelper.FightContent.Allies.Where((BattleRole o) => { return !o.IsDeath; }).ToList();
                                if (roles.Count > 0)
                                {
                                    roles.Sort(delegate (BattleRole a, BattleRole b)
                                    {
                                        return a.PositionInBattle.CompareTo(b.PositionInBattle);
                                    });
                                    targets.Add(roles.Last());
                                }
                            }
                            else
                            {
                                List<BattleNpcRole> roles = BattleHelper.FightContent.CurWaveEnemies.Where((BattleNpcRole o) => { return !o.IsDeath; }).ToList();
                                if (roles.Count > 0)
                                {
                                    roles.Sort(delegate (BattleNpcRole a, BattleNpcRole b)
                                    {
                                        return a.PositionInBattle.CompareTo(b.PositionInBattle);
                                    });
                                    targets.Add(roles.First());
                                }
                            }

                        }
                    }
                    break;
                // Among living roles on the side opposite buffTarget.IsAlly that have the buff
                // BuffId, keeps those with the fewest layers and returns one of them at random.
                // Charm is ignored.
                case EBuffOptionTargetType.BuffLayerLeast:
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            List<BattleRole> checknList = new List<BattleRole>();
                            if (buffTarget.IsAlly)
                            {
                                var npcs = BattleHelper.FightContent.CurWaveEnemies.Where((BattleNpcRole o) => { return !o.IsDeath; }).ToList();
                                checknList.AddRange(npcs);
                            }
                            else
                            {
                                var npcs = BattleHelper.FightContent.Allies.Where((BattleRole o) => { return !o.IsDeath; }).ToList();
                                checknList.AddRange(npcs);
                            }
                            // HaveBuff filters the candidates first. GetBuff below can still
                            // return null, and the loop then treats that role as having zero
                            // layers.
                            List<BattleRole> allTarget = checknList.FindAll(o => { return BuffHelper.HaveBuff(o, targetAddData.BuffId); });
                            if (allTarget != null && allTarget.Count > 0)
                            {
                                // The running minimum starts at int.MaxValue so that the first
                                // real layer count replaces it. Example: layers 3, 1, 1 leave the
                                // two roles with 1; layers 2, 2 keep both roles.
                                int LayerCount = int.MaxValue;
                                List<BattleRole> roles = new List<BattleRole>();
                                for (int i = 0; i < allTarget.Count; i++)
                                {
                                    var layerBuff = BuffHelper.GetBuff(allTarget[i], targetAddData.BuffId);
                                    if (layerBuff != null)
                                    {
                                        if (layerBuff.CurLayer < LayerCount)
                                        {
                                            roles.Clear();
                                            LayerCount = layerBuff.CurLayer;
                                            roles.Add(allTarget[i]);
                                        }
                                        else if (layerBuff.CurLayer == LayerCount)
                                        {
                                            roles.Add(allTarget[i]);
                                        }
                                    }
                                    else
                                    {
                                        // A null buff counts as zero layers: it clears earlier
                                        // candidates if the minimum was above zero, and joins them
                                        // if the minimum was already zero.
                                        if (LayerCount > 0)
                                        {
                                            roles.Clear();
                                        }
                                        LayerCount = 0;
                                        roles.Add(allTarget[i]);
                                    }
                                }
                                if (roles.Count > 0)
                                {
                                    // UnityEngine.Random.Range with int arguments excludes the
                                    // upper bound, so the index stays between 0 and Count - 1.
                                    BattleRole lastRole = roles[UnityEngine.Random.Range(0, roles.Count)];
                                    targets.Add(lastRole);
                                }
                            }

                        }
                    }
                    break;
                // Mirror of BuffLayerLeast that keeps the roles with the most layers, with the
                // running maximum starting at 0.
                case EBuffOptionTargetType.BuffLayerMost:
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            List<BattleRole> checknList = new List<BattleRole>();
                            if (buffTarget.IsAlly)
                            {
                                var npcs = BattleHelper.FightContent.CurWaveEnemies.Where((BattleNpcRole o) => { return !o.IsDeath; }).ToList();
                                checknList.AddRange(npcs);
                            }
                            else
                            {
                                var npcs = BattleHelper.FightContent.Allies.Where((BattleRole o) => { return !o.IsDeath; }).ToList();
                                checknList.AddRange(npcs);
                            }
                            List<BattleRole> allTarget = checknList.FindAll(o => { return BuffHelper.HaveBuff(o, targetAddData.BuffId); });
                            if (allTarget != null && allTarget.Count > 0)
                            {
                                // Example: layers 2, 5, 5 end with the two 5-layer roles. If every
                                // count is 0, all of those roles stay as ties.
                                int LayerCount = 0;
                                List<BattleRole> roles = new List<BattleRole>();
                                for (int i = 0; i < allTarget.Count; i++)
                                {
                                    var layerBuff = BuffHelper.GetBuff(allTarget[i], targetAddData.BuffId);
                                    if (layerBuff != null)
                                    {
                                        if (layerBuff.CurLayer > LayerCount)
                                        {
                                            roles.Clear();
                                            LayerCount = layerBuff.CurLayer;
                                            roles.Add(allTarget[i]);
                                        }
                                        else if (layerBuff.CurLayer == LayerCount)
                                        {
                                            roles.Add(allTarget[i]);
                                        }
                                    }
                                    else
                                    {
                                        // A role whose buff lookup returns null is kept only while
                                        // no positive layer has been seen. A later, higher layer
                                        // still clears it.
                                        if (LayerCount == 0)
                                        {
                                            LayerCount = 0;
                                            roles.Add(allTarget[i]);
                                        }
                                    }
                                }
                                if (roles.Count > 0)
                                {
                                    BattleRole lastRole = roles[UnityEngine.Random.Range(0, roles.Count)];
                                    targets.Add(lastRole);
                                }
                            }

                        }
                    }
                    break;
                // Friendly side: allies other than the scene hero. In battle they come from
                // FightContent with the death filter; outside a fight, from the hero team list
                // with the scene hero removed and no death filter. The enemy side gets the current
                // wave's enemies, other than the scene hero, with the death filter.
                case EBuffOptionTargetType.AllAllyExceptHeroAndBackUp:
                    if (buffTarget.IsAlly)
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                var allyRole = BattleHelper.FightContent.Allies[i];
                                if ((!allyRole.IsDeath || includeDeath) && allyRole != BattleHelper.SceneHeroInfo)
                                {
                                    targets.Add(allyRole);
                                }
                            }
                        }
                        else
                        {
                            var team = BattleHelper.GetHeroTeamRoleList();
                            if (team.Contains(BattleHelper.SceneHeroInfo))
                            {
                                // Remove works on the list GetHeroTeamRoleList returned, before
                                // that list's entries are copied into targets, and drops only the
                                // first matching entry.
                                team.Remove(BattleHelper.SceneHeroInfo);
                            }
                            targets.AddRange(team);
                        }
                    }
                    else
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                var enemyRole = BattleHelper.FightContent.CurWaveEnemies[i];
                                if ((!enemyRole.IsDeath || includeDeath) && enemyRole != BattleHelper.SceneHeroInfo)
                                {
                                    targets.Add(enemyRole);
                                }
                            }
                        }
                    }
                    break;
                case EBuffOptionTargetType.AllAllyExceptSelf:
                    // Builds the friendly list from the whole team list, adds the scene hero if it
                    // is missing, then takes buffTarget out; these entries get no death check. In
                    // battle, fight allies other than buffTarget that are not yet present are then
                    // appended, with the death filter.
                    if (buffTarget.IsAlly)
                    {
                        var a = BattleHelper.GetAllTeamRoleList();
                        if (!a.Contains(BattleHelper.SceneHeroInfo))
                        {
                            a.Add(BattleHelper.SceneHeroInfo);
                        }
                        if (a.Contains(buffTarget))
                        {
                            // List.Remove deletes only the first match, so buffTarget is left out
                            // only once even if the team list holds it more than once.
                            a.Remove(buffTarget);
                        }
                        targets.AddRange(a);
                        if (BattleHelper.IsInBattle)
                        {
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                var allyRole = BattleHelper.FightContent.Allies[i];
                                if ((!allyRole.IsDeath || includeDeath) && allyRole != buffTarget && !targets.Contains(allyRole))
                                {
                                    targets.Add(allyRole);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Enemy side: the current wave's enemies other than buffTarget itself,
                        // with the death filter.
                        if (BattleHelper.IsInBattle)
                        {
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                var npc = BattleHelper.FightContent.CurWaveEnemies[i];
                                if ((!npc.IsDeath || includeDeath) && npc != buffTarget && !targets.Contains(npc))
                                {
                                    targets.Add(npc);
                                }
                            }
                        }
                    }
                    break;
                case EBuffOptionTargetType.AllAllyExceptSelfAndBackUp:
                    // In battle only the fight's allies are used, so team members outside the
                    // fight are left out. Outside a fight, the hero team list plus the scene hero,
                    // minus buffTarget, is used instead, with no death check.
                    if (buffTarget.IsAlly)
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                var allyRole = BattleHelper.FightContent.Allies[i];
                                if ((!allyRole.IsDeath || includeDeath) && allyRole != buffTarget && !targets.Contains(allyRole))
                                {
                                    targets.Add(allyRole);
                                }
                            }
                        }
                        else
                        {
                            var a = BattleHelper.GetHeroTeamRoleList();
                            if (!a.Contains(BattleHelper.SceneHeroInfo))
                            {
                                a.Add(BattleHelper.SceneHeroInfo);
                            }
                            if (a.Contains(buffTarget))
                            {
                                a.Remove(buffTarget);
                            }
                            targets.AddRange(a);
                        }
                    }
                    else
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                var npc = BattleHelper.FightContent.CurWaveEnemies[i];
                                if ((!npc.IsDeath || includeDeath) && npc != buffTarget && !targets.Contains(npc))
                                {
                                    targets.Add(npc);
                                }
                            }
                        }
                    }
                    break;
                // Same selection as RandomNotDeadEnemy: one living role from the opposite side,
                // with charm and IncludeDeath ignored.
                case EBuffOptionTargetType.RandomEnemy:
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            List<BattleRole> roles = new List<BattleRole>();
                            if (buffTarget.IsAlly)
                            {
                                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    if (!BattleHelper.FightContent.CurWaveEnemies[i].IsDeath)
                                    {
                                        roles.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    if (!BattleHelper.FightContent.Allies[i].IsDeath)
                                    {
                                        roles.Add(BattleHelper.FightContent.Allies[i]);
                                    }
                                }
                            }
                            if (roles.Count > 0)
                            {
                                targets.Add(roles[BattleHelper.RandomRange(0, roles.Count)]);
                            }

                        }
                    }
                    break;
            }
            // A new list is built on each call, so adding to or clearing it does not change the
            // fight's own collections; the roles inside are the same objects.
            return targets;
        }

        /// <summary>
        /// Holds a SourceRole reference. ES3NonSerializable keeps the type out of Easy Save
        /// serialization. No method in this class creates or reads it.
        /// </summary>
        [ES3NonSerializable]
        public class BuffOptionRecordBaseData
        {
            public BattleRole SourceRole;
        }

        /// <summary>
        /// Editor-configured settings that tune GetTargets. IncludeDeath serves the group cases,
        /// BuffId the BuffLayer cases, SpecificTagData the SpecificTag case and CharacterIds the
        /// SpecificCharacterId case; other cases ignore this object.
        /// </summary>
        public class BuffTargetAdditionalData : MOD_ES3Data
        {
            /// <summary>
            /// When false, the default, the group cases drop dead roles.
            /// </summary>
            [LabelText("包含已倒下角色")]
            public bool IncludeDeath;
            /// <summary>
            /// The buff whose layer count BuffLayerMost and BuffLayerLeast compare. The dropdown
            /// takes its editor choices from MODHelper.EditorConfigBuffList.
            /// </summary>
            [ValueDropdown("@MODHelper.EditorConfigBuffList")]
            [LabelText("指定BUFF")]
            public int BuffId;
            /// <summary>
            /// Starts with a default instance, so the SpecificTag case can read it unless it has
            /// been replaced with null.
            /// </summary>
            [LabelText("特定tag配置")]
            public BuffSpecificTagData SpecificTagData = new BuffSpecificTagData();
            /// <summary>
            /// Starts empty, which makes SpecificCharacterId return nothing until ids are added.
            /// Repeated ids do not produce duplicate targets.
            /// </summary>
            [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
            [LabelText("指定角色id配置")]
            public List<int> CharacterIds = new List<int>();
        }
    }
}
