/*
 * Helper routines for battle and exploration. Damage-attribute and buff interactions are matched
 * against the interaction configs held by ResManager, and each match runs its effect list. Damage
 * against allies that would bring them down can be redirected to a protecting teammate after an
 * opposed DEX roll. Other helpers read or clear a role's bonus dice for one skill, attribute or
 * extra attribute, and roll per-level magic unlocks with an extra level-80 pick drawn from the
 * unpicked magic. The rest scale dice-expression strings, decide alliance under charm, swap a
 * role's model, broadcast events to teammates and run a melee strike-back.
 */
using System.Collections.Generic;
using Debug = UnityEngine.Debug;
using UnityEngine;
using UnityEngine.UI;
using System;
using Game;
using MOD;
using static Game.FixedSkill;

/// <summary>
/// 战斗相关辅助函数
/// </summary>
public static partial class BattleHelper
{
    /// <summary>
    /// 交互效果检查
    /// </summary>
    /// <param name="source"></param>
    /// <param name="target"></param>
    /// <param name="element"></param>
    /// <returns></returns>
    public static async System.Threading.Tasks.Task TriggerDamageAttrInteractionEffect(Game.BattleRole source, Game.BattleRole target, DamageAttrInteractionInfoElement element)
    {
        // Any missing participant or element means no interaction is checked and no effect runs.
        if (source == null || target == null || element == null)
            return;

        // Every config is tested on its own, so several configs can match one element; their
        // effects all run, in config list order.
        for (int i = 0; i < Singleton<ResManager>.Instance.DamageAttrInteractionList.Count; i++)
        {
            DamageAttrInteractionData config = Singleton<ResManager>.Instance.DamageAttrInteractionList[i];

            // finalCheck becomes true only when the incoming element matches one side of this
            // config and the condition on the other side also holds.
            bool finalCheck = false;
            if (config.Element1 != null)
            {
                // On the damage-attribute side the element must carry the same DamageAttr. The
                // partner element then decides: None triggers at once, and Buff requires that buff
                // on the source (Self) or the target (Target).
                if (config.Element1.InteractionType == EInteractionType.DamageAttr && element.InteractionType == EInteractionType.DamageAttr)
                {
                    if (config.Element1.DamageAttr == element.DamageAttr && config.Element2 != null)
                    {
                        switch (config.Element2.InteractionType)
                        {
                            case EInteractionType.None:
                                finalCheck = true;
                                break;
                            case EInteractionType.Buff:
                                // Target types other than Self and Target leave finalCheck false,
                                // so the config does not fire.
                                if (config.Element2.TargetType == InteractionElementData.EInteractTargetType.Self)
                                    finalCheck = BuffHelper.HaveBuff(source, config.Element2.BuffId);
                                else if (config.Element2.TargetType == InteractionElementData.EInteractTargetType.Target)
                                    finalCheck = BuffHelper.HaveBuff(target, config.Element2.BuffId);
                                break;
                        }
                    }
                }
                else if (config.Element1.InteractionType == EInteractionType.Buff && element.InteractionType == EInteractionType.Buff)
                {
                    // For a buff-side match the configured holder must have the buff right now,
                    // not just the id. Example: config buff 101 on Target with partner None,
                    // incoming buff 101, target has 101, so the config fires.
                    bool haveBuff = false;
                    if (config.Element1.TargetType == InteractionElementData.EInteractTargetType.Self)
                        haveBuff = BuffHelper.HaveBuff(source, config.Element1.BuffId);
                    else if (config.Element1.TargetType == InteractionElementData.EInteractTargetType.Target)
                        haveBuff = BuffHelper.HaveBuff(target, config.Element1.BuffId);

                    // The id comparison and haveBuff are both required, so a buff the element
                    // names but the holder has already lost does not trigger.
                    if (config.Element1.BuffId == element.BuffId && haveBuff && config.Element2 != null)
                    {
                        switch (config.Element2.InteractionType)
                        {
                            case EInteractionType.None:
                                finalCheck = true;
                                break;
                            case EInteractionType.Buff:
                                if (config.Element2.TargetType == InteractionElementData.EInteractTargetType.Self)
                                    finalCheck = BuffHelper.HaveBuff(source, config.Element2.BuffId);
                                else if (config.Element2.TargetType == InteractionElementData.EInteractTargetType.Target)
                                    finalCheck = BuffHelper.HaveBuff(target, config.Element2.BuffId);
                                break;
                        }
                    }
                }
            }
            
            // Mirror of the block above with Element2 as the matched side. It is tried only when
            // Element1 did not already succeed, so one config fires at most once per call.
            // Example: Element1 Buff 7 on Self, Element2 DamageAttr X, incoming DamageAttr X and
            // source has buff 7, so the config matches here.
            if (!finalCheck && config.Element2 != null)
            {
                if (config.Element2.InteractionType == EInteractionType.DamageAttr && element.InteractionType == EInteractionType.DamageAttr)
                {
                    if (config.Element2.DamageAttr == element.DamageAttr && config.Element1 != null)
                    {
                        switch (config.Element1.InteractionType)
                        {
                            case EInteractionType.None:
                                finalCheck = true;
                                break;
                            case EInteractionType.Buff:
                                if (config.Element1.TargetType == InteractionElementData.EInteractTargetType.Self)
                                    finalCheck = BuffHelper.HaveBuff(source, config.Element1.BuffId);
                                else if (config.Element1.TargetType == InteractionElementData.EInteractTargetType.Target)
                                    finalCheck = BuffHelper.HaveBuff(target, config.Element1.BuffId);
                                break;
                        }
                    }
                }
                else if (config.Element2.InteractionType == EInteractionType.Buff && element.InteractionType == EInteractionType.Buff)
                {
                    bool haveBuff = false;
                    if (config.Element2.TargetType == InteractionElementData.EInteractTargetType.Self)
                        haveBuff = BuffHelper.HaveBuff(source, config.Element2.BuffId);
                    else if (config.Element2.TargetType == InteractionElementData.EInteractTargetType.Target)
                        haveBuff = BuffHelper.HaveBuff(target, config.Element2.BuffId);

                    if (config.Element2.BuffId == element.BuffId && haveBuff && config.Element1 != null)
                    {
                        switch (config.Element1.InteractionType)
                        {
                            case EInteractionType.None:
                                finalCheck = true;
                                break;
                            case EInteractionType.Buff:
                                if (config.Element1.TargetType == InteractionElementData.EInteractTargetType.Self)
                                    finalCheck = BuffHelper.HaveBuff(source, config.Element1.BuffId);
                                else if (config.Element1.TargetType == InteractionElementData.EInteractTargetType.Target)
                                    finalCheck = BuffHelper.HaveBuff(target, config.Element1.BuffId);
                                break;
                        }
                    }
                }
            }

            // A config with a null effect list matches without doing anything.
            if (finalCheck && config.Effects != null)
            {
                for (int j = 0; j < config.Effects.Count; j++)
                {
                    // Each effect is awaited before the next starts, and before the next config is
                    // examined.
                    await config.Effects[j].Run(source, target);
                }
            }
        }
    }

    /// <summary>
    /// 读取关联的buffID
    /// </summary>
    public static List<int> GetBuffInteractionList()
    {
        // Collects the distinct buff ids named on either side of any interaction config, in the
        // order they first appear.
        List<int> bufIdList = new List<int>();

        List<DamageAttrInteractionData> dataList = Singleton<ResManager>.Instance.DamageAttrInteractionList;
        for (int i = 0; i < dataList.Count; i++)
        {
            DamageAttrInteractionData config = dataList[i];
            // Damage-attribute and None elements contribute nothing. The Contains check keeps an
            // id shared by several configs to a single entry.
            if (config.Element1 != null && config.Element1.InteractionType == EInteractionType.Buff && !bufIdList.Contains(config.Element1.BuffId))
            {
                bufIdList.Add(config.Element1.BuffId);
            }

            if (config.Element2 != null && config.Element2.InteractionType == EInteractionType.Buff && !bufIdList.Contains(config.Element2.BuffId))
            {
                bufIdList.Add(config.Element2.BuffId);
            }
        }
            
        return bufIdList;
    }

    /// <summary>
    /// 根据能力节点的key获取到数据节点
    /// </summary>
    /// <param name="performanceKey"></param>
    /// <returns></returns>
    public static MOD_Extend_Performance GetPerformanceNode(string performanceKey)
    {
        // Rooms are scanned in list order and the first node whose Key matches wins. A duplicate
        // key in a later room is never returned.
        for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
        {
            if (BattleHelper.WorldContent.Rooms[i].PerformaceStatusList != null)
            {
                // Rooms with no performance list are skipped rather than treated as a miss.
                MOD_Extend_Performance extend_Performance = BattleHelper.WorldContent.Rooms[i].PerformaceStatusList.Find(o => o.Key == performanceKey);
                if (extend_Performance != null)
                {
                    return extend_Performance;
                }
            }
        }

        // Null when no room holds the key, so callers must handle a missing node.
        return null;
    }

    /// <summary>
    /// 多次检定中，选择队员进行检定
    /// </summary>
    /// <returns></returns>
    public static async System.Threading.Tasks.Task ChooseCheckRole(string titStrKey = null, bool isBack = false, RoleCheckDiceData addData = null, List<BaseChooseRoleCheck> targetChecks = null)
    {
        // With no teammates the choose panel is never opened.
        List<string> teamList = SceneHeroData.TeamMate;
        if (teamList == null || teamList.Count <= 0)
            return;

        // Stays empty when no key is given and addData is null, and the panel still opens with
        // that empty title.
        string titleStr = string.Empty;
        if (string.IsNullOrEmpty(titStrKey))
        {
            string tipString = Singleton<LocalizationHandler>.Instance.GetGlobalValue("选择队友检定提示");
            // The three source checks run in sequence, so when several are set the last one wins
            // the title: extra attribute over attribute over skill.
            if (addData != null)
            {
                if (addData.SourceSkill != GamePlayEvent.EExploreSkill.None)
                    titleStr = string.Format(tipString, BattleHelper.GetLocalizationKeyData(addData.SourceSkill).GetValue());
                if (addData.SourceAttr != EHeroAttribute.None)
                    titleStr = string.Format(tipString, BattleHelper.GetLocalizationKeyData(addData.SourceAttr).GetValue());
                if (addData.SourceExtraAttr != ERoleExtraAttribute.None)
                    titleStr = string.Format(tipString, BattleHelper.GetLocalizationKeyData(addData.SourceExtraAttr).GetValue());
            }
        }
        else
        {
            titleStr = titStrKey;
        }
        // Awaited so the caller continues only after the choose panel returns.
        await PrefabSingleton<UIMultipleDicePanel>.Instance.OpenChooseModel(titleStr, isBack, addData, targetChecks); 
    }

    /// <summary>
    /// 检查角色是否能满足当前系列检定
    /// </summary>
    /// <param name="role"></param>
    /// <param name="checks"></param>
    /// <returns></returns>
    public static bool CheckCanChooseRole(Game.BattleRole role, List<BaseChooseRoleCheck> checks)
    {
        // A null role or check list counts as not allowed, while an empty list allows any role.
        if (role == null || checks == null)
            return false;
        // Every check must pass. The loop stops at the first failing check, so later checks are
        // not evaluated.
        for (int i = 0; i < checks.Count; i++)
        {
            if (!checks[i].IsReach(role))
                return false;
        }
        return true;
    }

    /// <summary>
    /// 启用/禁用手柄选中
    /// </summary>
    /// <param name="enable"></param>
    /// <param name="value"></param>
    public static void EnableNavigation<T>(T value, bool enable) where T : Selectable
    {
        // A fresh Navigation struct replaces the whole setting, so any explicit neighbours set
        // earlier on the selectable are dropped.
        Navigation navigation = new Navigation();
        if (enable)
        {
            navigation.mode = Navigation.Mode.Automatic;
        }
        else
        {
            navigation.mode = Navigation.Mode.None;
        }
        // Automatic lets gamepad or keyboard navigation land on this control, and None takes it
        // out of navigation.
        value.navigation = navigation;
    }

    /// <summary>
    /// 进入队友保护系统
    /// </summary>
    /// <returns></returns>
    public static async System.Threading.Tasks.Task FreshDamageResult(Game.BattleRole source, List<Game.BattleRole> targets, MOD.DamageData damageData, DamageAdditionalData addData, List<DamageResultData> damageResults)
    {
        // An existing list is cleared and refilled in place, so the caller reads the results from
        // the same object it passed.
        if (damageResults == null)
            damageResults = new List<DamageResultData>();
        else
            damageResults.Clear();

        // Each target yields exactly one result entry, for the target itself or for its protector.
        // A null damageData yields no entries at all.
        for (int i = 0; i < targets.Count; i++)
        {
            var target = targets[i];
            if (damageData != null)
            {
                // Damage is computed per target before protection is considered, since
                // CalculationDamage depends on who is hit.
                int damageValue = CalculationDamage(damageData, source, target, addData);
                // Self-hits and hits on non-ally targets are never redirected.
                if (target == source || !target.IsAlly)
                {
                    damageResults.Add(new DamageResultData() { Target = target, DamageValue = damageValue });
                }
                else if (damageValue > target.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp) ||
                    (target.Data.LifeState == ELifeState.SevereWound && damageValue >= target.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp)))
                {
                    // Protection is considered only when damage exceeds the target's maximum HP,
                    // or the target is severely wounded and damage reaches its current HP.
                    // Examples: max HP 12 and damage 13 qualifies; severely wounded with 4 HP and
                    // damage 4 qualifies.
                    Game.BattleRole coverRole = null;
                    // A hero target is protected automatically by an ally. The ally must be a
                    // non-hero that can act, is not charmed and is not the attacker, must have a
                    // Trust relation and must have CoverCount above zero.
                    if (target.IsHero)
                    {
                        List<Game.BattleRole> roles = new List<Game.BattleRole>();
                        int count = FightContent.Allies.Count;
                        for (int j = 0; j < count; j++)
                        {
                            var role = FightContent.Allies[j];
                            if (!role.IsUnableAct && !role.IsHero && 
                                !role.HaveRoleTag(ERoleTag.BeCharmed) && 
                                role != source && 
                                role.Model.MapModel.Npc.CurrentRecordData.RelationState.State == ERelationState.Trust)
                            {
                                if(role.CoverCount > 0)
                                    roles.Add(role);
                            }
                        }
                        // With no candidate, coverRole stays null and the target takes the hit.
                        if (roles.Count > 0)
                        {
                            // Candidates are sorted by PositionInBattle ascending and the lowest
                            // one protects. Sorting is skipped when only one candidate exists.
                            if (roles.Count > 1)
                            {
                                roles.Sort(delegate (Game.BattleRole x, Game.BattleRole y) {
                                    return x.PositionInBattle.CompareTo(y.PositionInBattle);
                                });
                            }
                            coverRole = roles[0];
                        }
                    }
                    else if (!source.IsHero && !SceneHeroInfo.IsUnableAct && SceneHeroInfo.CoveredRole == null)
                    {
                        // A non-hero ally can be protected by the scene hero only if the attacker
                        // is not the hero and the hero can act, is not already protecting someone
                        // and has covers left. The player is asked to confirm.
                        if(SceneHeroInfo.CoverCount > 0)
                        {
                            string tip = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("保护队友提示"), target.Data.Name);
                            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(tip, "确定", "取消");
                            // Any dialog answer other than Yes leaves coverRole null, so the
                            // original target is hit.
                            if (PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.Yes)
                            {
                                coverRole = SceneHeroInfo;
                            }
                        }
                    }

                    if(coverRole != null)
                    {
                        // Position buffs set coverCount: front-position protector with
                        // back-position target gives 1, back-position protector with
                        // front-position target gives -1, any other arrangement gives 0.
                        int coverCount = 0;
                        if (BuffHelper.HaveBuff(coverRole, GameConstants.FRONT_POS_BUFF_ID) && BuffHelper.HaveBuff(target, GameConstants.BACK_POS_BUFF_ID))
                            coverCount = 1;
                        else if (BuffHelper.HaveBuff(coverRole, GameConstants.BACK_POS_BUFF_ID) && BuffHelper.HaveBuff(target, GameConstants.FRONT_POS_BUFF_ID))
                            coverCount = -1;

                        // The protector and the attacker make opposed DEX checks built the same
                        // way, differing only in the role.
                        var coverRoleData = new DiceResultData()
                        {
                            Role = coverRole,
                            CheckType = EDiceValueType.Attr,
                            CheckId = 2,
                            CheckNameKey = BattleHelper.GetLocalizationKeyData(EHeroAttribute.DEX),
                            CheckValue = BattleHelper.GetDiceCheckValue(coverRole, GamePlayEvent.EExploreSkill.None, EHeroAttribute.DEX, ERoleExtraAttribute.None, GamePlayEvent.EExploreSkill.None, true),
                            IsSkillCompareDice = true
                        };
                        // Both nonzero cases add the magnitude as punishment dice for the
                        // protector. Example: coverCount -1 adds 1 to TmpPunishDice, the same as
                        // coverCount 1.
                        if (coverCount > 0)
                            coverRoleData.TmpPunishDice += coverCount;
                        else if(coverCount < 0)
                            coverRoleData.TmpPunishDice += Mathf.Abs(coverCount);

                        var attackRoleData = new DiceResultData()
                        {
                            Role = source,
                            CheckType = EDiceValueType.Attr,
                            CheckId = 2,
                            CheckNameKey = BattleHelper.GetLocalizationKeyData(EHeroAttribute.DEX),
                            CheckValue = BattleHelper.GetDiceCheckValue(source, GamePlayEvent.EExploreSkill.None, EHeroAttribute.DEX, ERoleExtraAttribute.None, GamePlayEvent.EExploreSkill.None, true),
                            IsSkillCompareDice = true
                        };
                        // The dice results are resolved first, and the comparison animation then
                        // shows these results.
                        await BattleHelper.UpdateDiceResultData(new List<DiceResultData>() { coverRoleData, attackRoleData }, false, false);
                        // Awaited so the animation finishes before the outcome is applied.
                        await PrefabSingleton<UIBattlePanel>.Instance.PlayCompareDiceAnim(coverRoleData, attackRoleData, true);

                        //战斗中只有攻击判定 检定的允许保护
                        if (BattleHelper.GetLevel(coverRoleData.Result) > BattleHelper.GetLevel(attackRoleData.Result))
                        {
                            // The protector must reach a strictly higher success level, so ties go
                            // to the attacker. Damage is recomputed against the protector, and
                            // CoveredRole records whom it protects, which blocks the hero from
                            // protecting again while that link is set.
                            damageValue = CalculationDamage(damageData, source, coverRole, addData);
                            coverRole.CoveredRole = target;
                            damageResults.Add(new DamageResultData() { Target = coverRole, DamageValue = damageValue });
                        }
                        else
                        {
                            // On a failed roll the damage already computed for the original target
                            // is applied to it.
                            coverRole = null;
                            damageResults.Add(new DamageResultData() { Target = target, DamageValue = damageValue });
                        }
                    }
                    else
                    {
                        // No protector was found or accepted, so the original target takes the
                        // hit.
                        damageResults.Add(new DamageResultData() { Target = target, DamageValue = damageValue });
                    }
                }
                else
                {
                    // Damage below the protection threshold always goes to the original target.
                    damageResults.Add(new DamageResultData() { Target = target, DamageValue = damageValue });
                }
            }
        }
    }

    /// <summary>
    /// 判断技能/属性/额外属性的额外奖励骰数量
    /// </summary>
    /// <param name="tarRole"></param>
    /// <param name="skillType"></param>
    /// <param name="attrType"></param>
    /// <param name="extraType"></param>
    /// <returns></returns>
    public static int GetExDiceCount(Game.BattleRole tarRole, GamePlayEvent.EExploreSkill skillType = GamePlayEvent.EExploreSkill.None, EHeroAttribute attrType = EHeroAttribute.None, ERoleExtraAttribute extraType = ERoleExtraAttribute.None)
    {
        // A null role means the scene hero.
        if(tarRole == null)
            tarRole = BattleHelper.SceneHeroInfo;

        // Only the first non-None selector is used, in the order skill, then attribute, then extra
        // attribute.
        if (skillType != GamePlayEvent.EExploreSkill.None)
        {
            // Reads the first RoleSkills entry whose SkillType matches.
            return tarRole.Data.RoleSkills.Find(o => o.SkillType == skillType).SkillValue.ExDiceCount;
        }
        else if (attrType != EHeroAttribute.None)
        {
            return tarRole.Data.Attribute.AttrDict[attrType].ExDiceCount;
        }
        else
        {
            // Among extra attributes only CurrentSan and Dodge carry bonus dice; any other value,
            // including None, reports 0.
            switch (extraType)
            {
                case ERoleExtraAttribute.CurrentSan:
                    return tarRole.Data.CurrentSanExDice.ExDiceCount;
                case ERoleExtraAttribute.Dodge:
                    return tarRole.Data.DodgeExDice.ExDiceCount;
                default:
                    return 0;
            }
        }
    }

    /// <summary>
    /// 清空技能/属性/额外属性的额外奖励骰
    /// </summary>
    /// <param name="tarRole"></param>
    /// <param name="skillType"></param>
    /// <param name="attrType"></param>
    /// <param name="extraType"></param>
    public static void ClearTmpExDiceCount(Game.BattleRole tarRole, GamePlayEvent.EExploreSkill skillType = GamePlayEvent.EExploreSkill.None, EHeroAttribute attrType = EHeroAttribute.None, ERoleExtraAttribute extraType = ERoleExtraAttribute.None)
    {
        if (tarRole == null)
            tarRole = BattleHelper.SceneHeroInfo;

        // Unlike GetExDiceCount, each selector is handled independently, so one call can clear a
        // skill, an attribute and an extra attribute together.
        if (skillType != GamePlayEvent.EExploreSkill.None)
        {
            tarRole.Data.RoleSkills.Find(o => o.SkillType == skillType).SkillValue.ClearTmpDice();
        }
        if (attrType != EHeroAttribute.None)
        {
            tarRole.Data.Attribute.AttrDict[attrType].ClearTmpDice();
        }
        // Extra attributes other than CurrentSan and Dodge have no bonus dice to clear.
        switch (extraType)
        {
            case ERoleExtraAttribute.CurrentSan:
                tarRole.Data.CurrentSanExDice.ClearTmpDice();
                break;
            case ERoleExtraAttribute.Dodge:
                tarRole.Data.DodgeExDice.ClearTmpDice();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 读取英雄魔法解锁条目列表(不存在的话即完全重随，由于单挑模式不存在，所以只会被初始化调用一次)
    /// </summary>
    public static List<MagicUnlockData> GetHeroMagicUnlockList(List<MagicUnlockData> alreadyUnlockList = null)
    {
        // Builds one entry per configured level that has a non-empty pool or a kept saved pick,
        // plus an optional level-80 entry. Each entry holds exactly one magic id.
        List<MagicUnlockData> completeList = new List<MagicUnlockData>();

        // Gathers the magic ids not chosen at any level; the level-80 pick is drawn from this
        // pool.
        List<int> leftOverList = new List<int>();
        List<MagicUnlockData> unlockList = Singleton<ResManager>.Instance.MagicUnlockList;
        // Seeded from the clock ticks, so repeated calls produce different picks.
        var random = new System.Random((int)System.DateTime.Now.Ticks);
        for (int i = 0; i < unlockList.Count; i++)
        {
            //取到当前等级
            int curLevel = unlockList[i].UnlockLevel;
            // The pool is copied into a new list, so the Remove below does not change the
            // configured MagicPool.
            List<int> poolList = new List<int>();
            poolList.AddRange(unlockList[i].MagicPool);

            //检查是否存在当前等级数据
            MagicUnlockData newUnlockData = new MagicUnlockData();
            newUnlockData.UnlockLevel = curLevel;
            if (alreadyUnlockList != null)
            {
                // A saved pick is kept only when it holds exactly one id that is still in this
                // level's pool. Example: pool [3,5,9] and saved [5] keeps [5] and sends 3 and 9 to
                // the leftovers.
                var sameData = alreadyUnlockList.Find(o => o.UnlockLevel == curLevel);
                //不为空则说明玩家已经本身解锁过了，直接使用原数据（一定只有1个）
                if (sameData != null && sameData.MagicPool.Count == 1 && poolList.Contains(sameData.MagicPool[0]))
                {
                    // Remove drops only the first occurrence of the kept id.
                    poolList.Remove(sameData.MagicPool[0]);
                    leftOverList.AddRange(poolList);
                    completeList.Add(sameData);
                    continue;
                }
            }

            //不存在数据，随机刷新一个当前等级魔法
            if (poolList.Count > 0)
            {
                //加入魔法池的全部数据，最终配置只会有1条数据
                newUnlockData.MagicPool = new List<int>();

                // A single-entry pool is taken as is and adds nothing to the leftovers.
                if (poolList.Count == 1)
                {
                    newUnlockData.MagicPool.Add(poolList[0]);
                }
                else
                {
                    // Next excludes its upper bound, so the index is always valid. Example: pool
                    // [3,5,9] with index 1 picks 5 and sends 3 and 9 to the leftovers.
                    int targetIndex = random.Next(0, poolList.Count);
                    for (int j = 0; j < poolList.Count; j++)
                    {
                        if (j == targetIndex)
                        {
                            newUnlockData.MagicPool.Add(poolList[j]);
                        }
                        else
                        {
                            leftOverList.Add(poolList[j]);
                        }
                    }
                }

                // A level with an empty pool and no kept pick gets no entry.
                completeList.Add(newUnlockData);
            }
        }

        //检查特殊等级80级是否有数据(存在有数据，则不刷新，或使用数据)
        bool needRandom80 = true;
        // A saved level-80 entry with exactly one id is reused without checking it against the
        // leftovers.
        if (alreadyUnlockList != null)
        {
            var sameData = alreadyUnlockList.Find(o => o.UnlockLevel == 80);
            if (sameData != null && sameData.MagicPool.Count == 1)
            {
                needRandom80 = false;
                completeList.Add(sameData);
            }
        }

        //不存在数据，随机刷新一个80级魔法
        if (needRandom80 && leftOverList.Count > 0)
        {
            MagicUnlockData newUnlockData = new MagicUnlockData();
            newUnlockData.UnlockLevel = 80;

            // With no leftovers and no saved entry, the result has no level-80 entry.
            int targetIndex = random.Next(0, leftOverList.Count);
            newUnlockData.MagicPool = new List<int>();
            newUnlockData.MagicPool.Add(leftOverList[targetIndex]);

            completeList.Add(newUnlockData);
        }

        return completeList;
    }

    /// <summary>
    /// Multiplies a value by layer. A dice expression "NdM" has only its count scaled, and a plain
    /// integer is scaled whole. Examples: "2d6" with layer 3 gives "6D6"; "5" with layer 2 gives
    /// "10".
    /// </summary>
    public static string DoubleChangeValue(string str, int layer)
    {
        string result = "";
        if (string.IsNullOrEmpty(str))
            return str;
        else if (str.Contains("d") || str.Contains("D"))
        {
            string[] strs;
            // Lowercase d is tried first. The result is always written with an uppercase D.
            if (str.Contains("d"))
                strs = str.Split('d');
            else
                strs = str.Split('D');
            // Any other shape, such as "1d2d3", leaves result empty.
            if (strs.Length == 2)
            {
                int diceCount = 0;
                // A count that does not parse is kept as text. Example: "d6" gives "D6", with no
                // scaling.
                if (int.TryParse(strs[0], out diceCount))
                    strs[0] = (diceCount * layer).ToString();
                result = string.Format("{0}D{1}", strs[0], strs[1]);
            }
        }
        else
        {
            int intValue = 0;
            // Text that does not parse becomes 0, so the result is "0" whatever the layer.
            int.TryParse(str, out intValue);
            intValue = intValue * layer;
            result = intValue.ToString();
        }
        return result;
    }

    /// <summary>
    /// Scales every non-null part's Value with the string overload. It changes data in place and
    /// returns the same instance.
    /// </summary>
    public static ChangeAttrData DoubleChangeValue(ChangeAttrData data,int layer)
    {
        if (data.RoleAttr != null)
        {
            data.RoleAttr.Value = DoubleChangeValue(data.RoleAttr.Value, layer);
        }
        if (data.RoleExAttr != null)
        {
            data.RoleExAttr.Value = DoubleChangeValue(data.RoleExAttr.Value, layer);
        }
        if (data.RoleSkill != null)
        {
            data.RoleSkill.Value = DoubleChangeValue(data.RoleSkill.Value, layer);
        }
        if (data.RoleSystemAttr != null)
        {
            data.RoleSystemAttr.Value = DoubleChangeValue(data.RoleSystemAttr.Value, layer);
        }
        return data;
    }

    /// <summary>
    /// 检查是否是友军
    /// </summary>
    /// <param name="source"></param>
    /// <param name="target"></param>
    /// <returns></returns>
    public static bool CheckAlly(Game.BattleRole source, Game.BattleRole target)
    {
        // A missing role is never counted as an ally.
        if (source == null || target == null)
            return false;

        // Without charm on either side, two roles are allies when their IsAlly flags match.
        var normalFlag = source.HaveRoleTag(ERoleTag.BeCharmed) == false && target.HaveRoleTag(ERoleTag.BeCharmed) == false && source.IsAlly == target.IsAlly;
        // Charm on either side inverts this: the roles count as allies only when their flags
        // differ. Example: a charmed enemy and the hero are allies; two charmed roles on the same
        // side are not.
        var charmFlag = (source.HaveRoleTag(ERoleTag.BeCharmed) == true || target.HaveRoleTag(ERoleTag.BeCharmed) == true) && source.IsAlly != target.IsAlly;
        return normalFlag || charmFlag;
    }

    /// <summary>
    /// 变身替换模型对象
    /// </summary>
    /// <param name="role"></param>
    /// <param name="modelReference"></param>
    /// <param name="overrideModelName"></param>
    /// <returns></returns>
    public static async System.Threading.Tasks.Task SwitchRoleModel(MOD_Entity_Role role, PrefabResoureReference modelReference, string overrideModelName = "")
    {
        // Needs a role and at least one model source.
        if (role == null || (modelReference == null && string.IsNullOrEmpty(overrideModelName)))
            return;

        // The facing is saved before the swap and restored with FreshDir, so the new model faces
        // the same way.
        ERoleDir savedDir = role.CurrentRecordData.Loaction.Dir;
        GameObject resModelObj = null;
        // An override name takes precedence over the resource reference.
        if (!string.IsNullOrEmpty(overrideModelName))
        {
            await MODHelper.LoadRoleModel(overrideModelName, (o) => { resModelObj = o; });
        }
        else if (modelReference != null && !string.IsNullOrEmpty(modelReference.Key))
        {
            await ResourceLibraryHelper.GetResLoad(modelReference, true, (o) => { resModelObj = o; });
        }
        RoleModel newModelScript = null;
        if (resModelObj != null)
        {
            newModelScript = resModelObj.GetComponent<RoleModel>();
        }
        // If nothing loaded or the object has no RoleModel, the old model stays untouched.
        if (newModelScript == null)
            return;

        // The new object is placed under the role first. If the role data or its battle role is
        // missing, the object is recycled and the old model is kept.
        GameHelper.RestTransform(resModelObj.transform, role.transform);
        RoleData rData = role.GetRoleData();
        if(rData == null)
        {
            GameHelper.Recycle(resModelObj.transform);
            return;
        }
        Game.BattleRole rRole = rData.Role;
        if (rRole == null)
        {
            GameHelper.Recycle(resModelObj.transform);
            return;
        }

        // The old model is uninstalled and recycled before the new one is installed.
        role.Model.UnInstall();
        GameHelper.Recycle(role.Model.transform);
        newModelScript.Install(rRole, role);
        role.Model = newModelScript;
        // After installation the new RoleModel component is disabled. The map role and the battle
        // role both point to it.
        newModelScript.enabled = false;
        rRole.Model = newModelScript;
        role.FreshDir(savedDir);

        // The source actually used is stored on the RoleData, with the name winning over the
        // reference as in loading.
        if(!string.IsNullOrEmpty(overrideModelName))
        {
            rData.Custom_RoleModelName = overrideModelName;
        }
        else if (modelReference != null && !string.IsNullOrEmpty(modelReference.Key))
        {
            rData.Custom_ModelReference = GameHelper.Clone<PrefabResoureReference>(modelReference);
        }
        // Buff effects are reloaded last, so they attach to the new model.
        await rData.ReloadBuffFX();
    }

    /// <summary>
    /// 触发所有队员事件-- GamePlay
    /// </summary>
    /// <param name="eventId"></param>
    /// <returns></returns>
    public static async System.Threading.Tasks.Task TriggerAllTeammatesEvent(EGameEvent_GamePlay eventId, bool includeDeath, bool includeBackup, params object[] param)
    {
        // With includeBackup the list is the scene hero followed by GetAllTeamRoleList; otherwise
        // it is GetHeroTeamRoleList.
        List<Game.BattleRole> teammates = new List<Game.BattleRole>();
        if (includeBackup)
        {
            teammates.Add(SceneHeroInfo);
            teammates.AddRange(GetAllTeamRoleList());
        }
        else
        {
            teammates.AddRange(GetHeroTeamRoleList());
        }
        for(int i = 0; i < teammates.Count; i++)
        {
            var role = teammates[i];
            // Dead roles are skipped unless includeDeath is set.
            if(includeDeath || !role.IsDeath)
            {
                // Each role is passed as the first argument, ahead of the caller's params.
                // Example: params (a, b) gives [role, a, b]; null params gives [role].
                int paramLength = 1;
                if (param != null)
                    paramLength += param.Length;
                var args = new object[paramLength];
                for (int j = 0; j < args.Length; j++)
                {
                    if (j == 0)
                        args[j] = role;
                    else
                        args[j] = param[j - 1];
                }
                // Roles are notified one after another, each awaited before the next.
                await Singleton<GameEventManager>.Instance.TriggerEvent(eventId, args);
            }
        }
    }

    /// <summary>
    /// 触发所有队员事件-- role
    /// </summary>
    /// <param name="eventId"></param>
    /// <returns></returns>
    public static async System.Threading.Tasks.Task TriggerAllTeammatesEvent(EGameEvent_Role eventId, bool includeDeath, params object[] param)
    {
        // Same argument layout as the GamePlay overload, without the backup option; the list
        // always comes from GetHeroTeamRoleList.
        List<Game.BattleRole> teammates = GetHeroTeamRoleList();
        for (int i = 0; i < teammates.Count; i++)
        {
            var role = teammates[i];
            if (includeDeath || !role.IsDeath)
            {
                int paramLength = 1;
                if (param != null)
                    paramLength += param.Length;
                var args = new object[paramLength];
                for (int j = 0; j < args.Length; j++)
                {
                    if (j == 0)
                        args[j] = role;
                    else
                        args[j] = param[j - 1];
                }
                await Singleton<GameEventManager>.Instance.TriggerEvent(eventId, args);
            }
        }
    }

    /// <summary>
    /// 触发所有队员事件-- Time
    /// </summary>
    /// <param name="eventId"></param>
    /// <returns></returns>
    public static async System.Threading.Tasks.Task TriggerAllTeammatesEvent(EGameEvent_Time eventId, bool includeDeath, params object[] param)
    {
        // Same flow as the role overload, for time events.
        List<Game.BattleRole> teammates = GetHeroTeamRoleList();
        for (int i = 0; i < teammates.Count; i++)
        {
            var role = teammates[i];
            if (includeDeath || !role.IsDeath)
            {
                int paramLength = 1;
                if (param != null)
                    paramLength += param.Length;
                var args = new object[paramLength];
                for (int j = 0; j < args.Length; j++)
                {
                    if (j == 0)
                        args[j] = role;
                    else
                        args[j] = param[j-1];
                }
                await Singleton<GameEventManager>.Instance.TriggerEvent(eventId, args);
            }
        }
    }

    /// <summary>
    /// 主角+所有存活队友事件
    /// </summary>
    /// <param name="type"></param>
    /// <param name="specItem"></param>
    /// <param name="sourceItem"></param>
    /// <returns></returns>
    public static async System.Threading.Tasks.Task TriggerAllTeammatesEquipEffect(ESkillTriggerType type, MOD_Dynamic_Item specItem = null, MOD_Dynamic_Item sourceItem = null)
    {
        // Unlike the event broadcasts, there is no death filter here; only null entries are
        // skipped.
        List<Game.BattleRole> teammates = GetHeroTeamRoleList();
        for (int i = 0; i < teammates.Count; i++)
        {
            var role = teammates[i];
            // Each role's equip effects finish before the next role's start.
            if (role != null)
                await role.TriggerEquipItemsEffect(type, specItem, sourceItem);
        }
    }

    public static async System.Threading.Tasks.Task StrickBackProcess(Game.BattleRole source, Game.BattleRole target, bool isMeleeWeaponAttack = false)
    {
        // The source is the role striking back and the target is the one it strikes.
        if (source == null || target == null)
            return;

        // When the target has EnableExtraCheck, the strike-back is cancelled if the source's Dodge
        // is below the target's Combat skill. Example: Dodge 40 against Combat 55 returns before
        // any StrickBackStart buffs fire.
        if (target.EnableExtraCheck)
        {
            int sourceDodgeValue = BattleHelper.GetExtraVaule(ERoleExtraAttribute.Dodge, source.Data);
            int targetCombatValue = BattleHelper.GetSkillVaule(GamePlayEvent.EExploreSkill.Combat, target.Data);
            if (sourceDodgeValue < targetCombatValue)
            {
                GameHelper.MyDebug("黑手套效果触发，无法反击", 3);
                return;
            }
        }

        // Start buffs fire before the log entry and the attack, and finish buffs fire only at the
        // end of a strike-back that actually ran.
        await source.TriggerBuffs(EBuffTriggerType.StrickBackStart);

        if (IsInBattle && FightContent.LogRecorder != null)
        {
            BattleSkillEffectLogData log = new BattleSkillEffectLogData() { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.StrickBack };
            FightContent.LogRecorder.AddBattleSkillEffectLog(log, source, target);
        }

        //寻找攻击方的近战武器
        MOD_Dynamic_Item masterWeapon = null;
        // The masterWeapon null test keeps the first melee weapon in list order; later melee
        // weapons are ignored.
        if(source.Data.Weapons != null)
        {
            for (int i = 0; i < source.Data.Weapons.Count; i++)
            {
                var weapon = source.Data.Weapons[i];
                if (weapon != null 
                    && weapon.Config.Weapon.AttackType == Game.SkillData.EAttackType.Melee
                    && masterWeapon == null)
                {
                    masterWeapon = weapon;
                }
            }
            // With no melee weapon equipped, the base weapon is used.
            if (masterWeapon == null)
                masterWeapon = source.Data.BaseWeapon;
        }
        else
        {
            masterWeapon = source.Data.BaseWeapon;
        }

        // A weapon without weapon config produces no attack, but the log and finish buffs still
        // run.
        if (masterWeapon != null && masterWeapon.Config.Weapon != null)
        {
            DamageData damageData = null;
            damageData = GameHelper.Clone<DamageData>(masterWeapon.WeaponDamageData);
            if (damageData != null)
            {
                // A fixed damage type on the source wins. Otherwise a Bleed weapon under the
                // knife-enchant buff deals Magic damage.
                if (source.HaveFixedDamageType())
                {
                    damageData.DamageType = source.GetFixedDamageType();
                }
                else if (masterWeapon != null &&
                    masterWeapon.WeaponDamageAttr.Contains(EDamageAttr.Bleed) &&
                    BuffHelper.HaveBuff(source, GameConstants.KNIFE_ENCHANT_BUFF_ID))
                {
                    damageData.DamageType = Game.SkillData.EDamageType.Magic;
                }

                // Marks the hit as strike-back weapon damage that is not direct, critical or
                // maximised, and allows later changes to its value.
                DamageAdditionalData addData = new DamageAdditionalData()
                {
                    SourceType = EDamageSourceType.StrickBack,
                    IsWeaponDamage = true,
                    Weapon = masterWeapon,
                    IsDirectDamage = false,
                    MaxDamage = false,
                    IsCritical = false,
                    EnableChangeDamageValue = true,
                };
                // Extra attack effects are derived from the damage data after its DamageType has
                // been set.
                addData.AddEffectTypes = GetBattleAttackEffectByDamageAttr(damageData);

                // The damage source is recorded as this weapon for the hit handling in OnHit.
                MOD.DamageSourceRecord damageSource = new MOD.DamageSourceRecord()
                {
                    Source = source,
                    SourceType = MOD.DamageSourceRecord.EDamageSourceType.Weapon,
                    Weapon = masterWeapon
                };
                //执行近战武器攻击
                int attackCount = 1;
                // attackCount is fixed at 1, so exactly one strike is made.
                for (int i = 0; i < attackCount; i++)
                {
                    // Damage is calculated inside the callback, so it uses the target's state at
                    // the moment Play invokes it.
                    await damageData.Play(source, target, new EventModifier(async () =>
                    {
                        BattleSkillEffectLogData log = null;
                        if (IsInBattle && FightContent.LogRecorder != null)
                        {
                            log = new BattleSkillEffectLogData() { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.Damage };
                        }

                        // Each hit gets its own log entry when a recorder exists, and null
                        // otherwise.
                        int realDamageValue = BattleHelper.CalculationDamage(damageData, source, target, addData);
                        await target.OnHit(source, realDamageValue, damageData, addData, damageSource, log, null);
                    }), true, true);
                }

                // Weapon-finish effects fire once, after all strikes.
                await source.TriggerEquipItemsEffect(ESkillTriggerType.WeaponAttackFinish, masterWeapon);
            }
        }

        // The accumulated battle log is shown before the finish buffs fire.
        if (IsInBattle && FightContent.LogRecorder != null)
        {
            string str = FightContent.LogRecorder.GetBattleSkillLog(true);
            await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(str);
        }

        // Closes the pairing with StrickBackStart.
        await source.TriggerBuffs(EBuffTriggerType.StrickBackFinish);
    }
}
