/*
 * Career effects, each a CareerBaseOption whose async Run acts on a role with the event's args.
 * Subclasses branch on checks, add, remove or re-layer buffs, change attributes, fire
 * concept-trait effects, add or remove items, or write battle records. Career_CheckOption forwards
 * args to its checks and to nested option lists through TriggerOpts, so effects can nest.
 * GetTargets turns a target type into a role list relative to the acting role's side, reading the
 * fight in battle and the hero team outside it. Every effect awaits its steps one after another.
 */
using Game;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD
{
    public class CareerBaseOption : MOD_ES3Data 
    {
        [HideInInspector]
        public string SourceKey;

        /// <summary>
        /// Base hook does nothing, so an option that does not override Run has no effect.
        /// </summary>
        public virtual async Task Run(BattleRole target, params object[] args)
        {

        }

        #region Helper 

        /// <summary>
        /// Builds a new list on each call, and a null self gives an empty list. "Ally" and "enemy"
        /// are relative to self: for an enemy-side self, AllAllyExceptCharm returns the living
        /// current-wave enemies. In battle, dead roles are left out.
        /// </summary>
        public List<BattleRole> GetTargets(BattleRole self, ECareerTargetType targetType)
        {
            if (self == null)
                return new List<BattleRole>();

            var list = new List<BattleRole>();
            switch (targetType)
            {
                case ECareerTargetType.Self:
                    list.Add(self);
                    break;  
                case ECareerTargetType.AllAllyExceptCharm:
                    if (self.IsAlly)
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                if (!BattleHelper.FightContent.Allies[i].IsDeath)
                                    list.Add(BattleHelper.FightContent.Allies[i]);
                            }
                        }
                        else 
                        {
                            // Outside battle the whole hero team is added with no death filter,
                            // and an enemy-side self gets nothing.
                            list.AddRange(BattleHelper.GetHeroTeamRoleList());

                        }
                    }
                    else
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                if (!BattleHelper.FightContent.CurWaveEnemies[i].IsDeath)
                                    list.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                            }
                        }

                    }
                    break;
                case ECareerTargetType.AllEnemyExceptCharm:
                    if (self.IsAlly)
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                if (!BattleHelper.FightContent.CurWaveEnemies[i].IsDeath)
                                    list.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                            }
                        }
                    }
                    else
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                if (!BattleHelper.FightContent.Allies[i].IsDeath)
                                    list.Add(BattleHelper.FightContent.Allies[i]);
                            }
                        }
                    }
                    break;
                // Picks one living role from self's side by an index from RandomRange(0, count).
                // With no candidates the list stays empty.
                case ECareerTargetType.RandomAlly:
                    if (BattleHelper.IsInBattle)
                    {
                        var liveAllies = new List<BattleRole>();
                        if (self.IsAlly)
                        {
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                if (!BattleHelper.FightContent.Allies[i].IsDeath)
                                    liveAllies.Add(BattleHelper.FightContent.Allies[i]);
                            }
                        }else
                        {
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                if (!BattleHelper.FightContent.CurWaveEnemies[i].IsDeath)
                                    liveAllies.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                            }
                        }

                        if(liveAllies.Count > 0)
                        {
                            list.Add(liveAllies[BattleHelper.RandomRange(0,liveAllies.Count)]);
                        }
                    }else
                    {
                        // Outside battle only an ally-side self has candidates, which are the
                        // living hero team. An enemy-side self gets an empty list.
                        var liveAllies = new List<BattleRole>();
                        if (self.IsAlly)
                        {
                            var heros = BattleHelper.GetHeroTeamRoleList();
                            for (int i = 0; i < heros.Count; i++)
                            {
                                if (!heros[i].IsDeath)
                                    liveAllies.Add(heros[i]);
                            }
                        }

                        if (liveAllies.Count > 0)
                        {
                            list.Add(liveAllies[BattleHelper.RandomRange(0, liveAllies.Count)]);
                        }
                    }
                    break;
                // Random enemies exist only in battle, and outside it the list stays empty.
                case ECareerTargetType.RandomEnemy:
                    if (BattleHelper.IsInBattle)
                    {
                        var liveEnemies = new List<BattleRole>();
                        if (self.IsAlly)
                        {
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                if (!BattleHelper.FightContent.CurWaveEnemies[i].IsDeath)
                                    liveEnemies.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                if (!BattleHelper.FightContent.Allies[i].IsDeath)
                                    liveEnemies.Add(BattleHelper.FightContent.Allies[i]);
                            }
                        }

                        if (liveEnemies.Count > 0)
                        {
                            list.Add(liveEnemies[BattleHelper.RandomRange(0, liveEnemies.Count)]);
                        }
                    }
                    break;
            }

            return list;
        }
        /// <summary>
        /// Target choices resolved by GetTargets; each is relative to the acting role's IsAlly
        /// side.
        /// </summary>
        public enum ECareerTargetType
        {
            [LabelText("自身")]
            Self,
            [LabelText("所有友方(忽略魅惑)")]
            AllAllyExceptCharm,
            [LabelText("所有敌方(忽略魅惑)")]
            AllEnemyExceptCharm,
            [LabelText("随机友方")]
            RandomAlly,
            [LabelText("随机敌方")]
            RandomEnemy,
        }
        #endregion
    }

    [LabelText("检测效果")]
    public class Career_CheckOption : CareerBaseOption
    {
        [LabelText("检测条件配置")]
        public List<CareerBaseCheck> Checks = new List<CareerBaseCheck>();

        [LabelText("成功效果")]
        public List<CareerBaseOption> SuccessOpts = new List<CareerBaseOption>();

        [LabelText("失败效果")]
        public List<CareerBaseOption> FailOpts = new List<CareerBaseOption>();

        [LabelText("任一条件通过即可满足")]
        public bool SatisfyAny;

        #region Base
        /// <summary>
        /// A null Checks list runs neither branch. An empty list counts as passed, so SuccessOpts
        /// run. Both branches receive the same target and args.
        /// </summary>
        public async override Task Run(BattleRole target, params object[] args)
        {
            if (Checks != null)
            {
                // check pass
                if (!_TriggerChecks(Checks, target, SatisfyAny, args))
                {
                    if (FailOpts != null)
                        await FailOpts.TriggerOpts(target, args);
                }
                else
                {
                    if (SuccessOpts != null)
                        await SuccessOpts.TriggerOpts(target, args);
                }
            }
        }

        /// <summary>
        /// Same rules as Career_CheckListCheck: AND by default, OR with satisfyAny, null entries
        /// skipped, and an empty list or a role without Data passes. Each check receives role.Data
        /// with a null libRole.
        /// </summary>
        private bool _TriggerChecks(List<CareerBaseCheck> checks, BattleRole role, bool satisfyAny, params object[] args)
        {
            if (checks == null || checks.Count <= 0 || role == null || role.Data == null)
            {
                return true;
            }

            bool isSatisfyAny = false;
            for (int i = 0; i < checks.Count; i++)
            {
                var check = checks[i];
                if (check != null)
                {
                    if (!check.IsReach(role.Data, null, args))
                    {
                        if (!satisfyAny)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        isSatisfyAny = true;
                    }
                }
            }

            if (satisfyAny)
            {
                return isSatisfyAny;
            }

            return true;
        }

        #endregion
    }

    [LabelText("Buff 变化")]
    public class Career_BuffChangeOption : CareerBaseOption
    {
        [LabelText("目标类型")]
        public ECareerTargetType TargetType;

        [LabelText("变化类型")]
        public EAddChangeMode ChangeType;

        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [LabelText("buff id")]
        public int BuffId;

        [ShowIf("@ChangeType ==EAddChangeMode.SetLayer")]
        [LabelText("改变层数")]
        public int LayerValue;

        [ShowIf("@ChangeType ==EAddChangeMode.SetLayer")]
        [LabelText("添加buff的第一个回合不生效")]
        public bool IgnoreLayerChangeOnFirstRound;

            #region Bsae
        /// <summary>
        /// The acting role is both the base for GetTargets and the source passed to AddBuff.
        /// Targets are handled one at a time.
        /// </summary>
        public override async Task Run(BattleRole target, params object[] args)
        {
            if (target == null || target.Data == null)
            {
                return;
            }

            var targets = GetTargets(target, TargetType);
            for (int i = 0; i < targets.Count; i++)
            {
                switch (ChangeType)
                {
                    case EAddChangeMode.Add:
                        await BuffHelper.AddBuff(targets[i], target, BuffId, true,null);
                        break;
                    case EAddChangeMode.Remove:
                        await BuffHelper.RemoveBuff(targets[i], BuffId, true, null);
                        break;
                    // SetLayer changes only targets that already hold the buff and never adds it.
                    // IgnoreLayerChangeOnFirstRound is passed through to ChangeLayer.
                    case EAddChangeMode.SetLayer:
                        var buff = BuffHelper.GetBuff(targets[i], BuffId);
                        if (buff != null)
                        {
                            await buff.ChangeLayer(targets[i], LayerValue, false, IgnoreLayerChangeOnFirstRound);
                        }
                        break;
                }

            }
        }
        #endregion
    }

    [LabelText("修改角色数值")]
    public class Career_RoleAttrChange : CareerBaseOption
    {
        [LabelText("数值变化配置")]
        public List<ChangeAttrData> Datas = new List<ChangeAttrData>();

        [LabelText("目标类型")]
        public ECareerTargetType TargetType;

        [LabelText("是否移除")]
        public bool IsRemove;

        #region Base
        /// <summary>
        /// The source key is built from the acting role's career id, so changes made on every
        /// target are tagged with the actor's career. Targets without Data or a Career are skipped.
        /// Whether the text-mode display is used is decided once from Datas, before the loop.
        /// </summary>
        public override async Task Run(BattleRole target, params object[] args)
        {
            if (target == null || target.Data == null || target.Data.Career == null)
                return;

            var careerId = target.Data.Career.Id;
            var sourceKey = GameConstants.CAREER_PREFIX + careerId;
            var targets = GetTargets(target, TargetType);

            var isAvgShow = AvgPresenterHelper.CheckAvgShowChangeInfo(Datas);
            for (int i = 0; i < targets.Count; i++)
            {
                if (targets[i].Data == null || targets[i].Data.Career == null)
                    continue;

                if(isAvgShow)
                {
                    //show avg
                    await _AvgShowHpTip(Datas, targets[i].Data.Career, targets[i], sourceKey);
                }
                else 
                {
                    await targets[i].Data.ChangeAttr(!IsRemove, Datas, sourceKey, true, true, targets[i]);
                }

            }
        }

        /// <summary>
        /// Applies the changes one entry at a time. Only entries with a RoleExAttr are applied on
        /// this path. Current-HP additions apply with the last flag false, then the target career's
        /// name and the HP read before and after (for example 40 and 55) go to the text display.
        /// Every other entry applies with !IsRemove, as in the normal path.
        /// </summary>
        private async Task _AvgShowHpTip(List<ChangeAttrData> changes, CareerData career, BattleRole target, string sourceKey)
        {
            for (int i = 0; i < changes.Count; i++)
            {
                var item = changes[i];
                if (item.RoleExAttr != null)
                {
                    var exAttr = item.RoleExAttr;
                    if (exAttr != null && exAttr.Type == ERoleExtraAttribute.CurrentHp && IsRemove == false)
                    {
                        var upCurHp = target.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);

                        await target.Data.ChangeAttr(true, item, sourceKey, true, false, target);

                        var nextCurHp = target.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);

                        await AvgPresenterHelper.ShowHpChangeToTextMode(career.Name,target.Data.NameKeyData, upCurHp, nextCurHp);

                    }
                    else
                    {
                        await target.Data.ChangeAttr(!IsRemove, item, sourceKey, true, true, target);
                    }
                }
            }
        }

        #endregion
    }

    [LabelText("触发信念特质效果")]
    public class Career_TriggerRoleConceptTraitOption : CareerBaseOption
    {
        #region Base
        /// <summary>
        /// Awaits each trait's concept effect in list order, always passing true. Nothing happens
        /// if the role, its Data or its Traits is null.
        /// </summary>
        public override async Task Run(BattleRole role, params object[] args)
        {
            if (role != null && role.Data != null && role.Data.Traits != null)
            {
                for (int i = 0; i < role.Data.Traits.Count; i++)
                {
                    await role.Data.Traits[i].TriggerConceptTraitEffect(true);
                }
            }
        }
        #endregion
    }

    [LabelText("道具变化")]
    public class Career_ItemChangeOption : CareerBaseOption
    {
        [LabelText("修改类型")]
        public EAddChangeMode ChangeType;

        [ShowIf("@AddByRandomPool == false")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        [LabelText("道具id")]
        public List<int> ItemIds = new List<int>();

        [LabelText("随机池抽取")]
        public bool AddByRandomPool;
     
        [ShowIf("@AddByRandomPool == true")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        [LabelText("随机道具池")]
        public List<int> RandomItemIds = new List<int>();

        [ShowIf("@AddByRandomPool == true")]
        [LabelText("随机抽取数")]
        public int RandomCount = 1;

        #region Base
        /// <summary>
        /// In pool mode, RandomCount ids are drawn with replacement, so duplicates can occur: a
        /// count of 2 from a pool of a and b may give a twice. Otherwise ItemIds are used as
        /// listed. Only Add and Remove act, and any other change mode leaves items unchanged.
        /// </summary>
        public override async Task Run(BattleRole role, params object[] args)
        {
            if (role == null || role.Data == null)
                return;
            var toChangeItems = new List<int>();
            if (AddByRandomPool)
            {
                for (int i = 0; i < RandomCount; i++)
                {
                    var random = BattleHelper.RandomRange(0, RandomItemIds.Count);
                    var id = RandomItemIds[random];
                    toChangeItems.Add(id);
                }
            }
            else
            {
                toChangeItems.AddRange(ItemIds);
            }

            for (int i = 0; i < toChangeItems.Count; i++)
            {
                switch (ChangeType)
                {
                    case EAddChangeMode.Add:
                        await role.Data.AddItem(toChangeItems[i], null, true, true, true, true);
                        break;
                    case EAddChangeMode.Remove:
                        await role.Data.RemoveItem(toChangeItems[i], false);
                        break;
                }
            }
        }
        #endregion
    }

    [LabelText("战斗记录管理")]
    public class Career_BattleRecordOption : CareerBaseOption
    {
        [LabelText("添加记录")]
        public bool IsAddRecord;

        [LabelText("记录key")]
        public string Key;

        [ShowIf("@IsAddRecord")]
        public int Count;

        [ShowIf("@IsAddRecord")]
        public float Value;
        #region base

        /// <summary>
        /// Does nothing outside battle. Adding writes Count and Value under Key, and removing drops
        /// the key. Career_BattleRecordCheck reads the same store.
        /// </summary>
        public override async Task Run(BattleRole role, params object[] args)
        {
            if (!BattleHelper.IsInBattle)
                return;

            if(IsAddRecord)
                BattleHelper.FightContent.AddBattleRecord(Key, Count,Value);
            else
                BattleHelper.FightContent.RemoveBattleRecord(Key);
        }
        
        #endregion
    }
}
