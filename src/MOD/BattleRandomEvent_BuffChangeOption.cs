/*
 * Random battle event option that adds or removes buffs on roles chosen relative to the acting
 * role. Run first builds a list of buff ids. The list holds either the single configured id or
 * every buff table entry that matches the type and effect filters. Run then resolves targets once
 * for the whole list and applies each buff to each target in turn, awaiting every change.
 * _GetTargets picks the roles and swaps sides when the role is charmed, and _GetValidRoles thins
 * them when IgnoreCannotAdd is set. A battle log entry is recorded when a target still holds the
 * buff afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GamePlayEvent;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("buff 变化")]
    public class BattleRandomEvent_BuffChangeOption : BattleRandomEventBaseOption
    {
        public enum EBuffChangeType
        {
            [LabelText("依据id")]
            BuffId,
            [LabelText("其他")]
            Other
        }

        [LabelText("变化类型")]
        public EAddChangeMode ChangeType;

        [LabelText("变化依据")]
        public EBuffChangeType BuffChangeType;

        [ShowIf("@BuffChangeType == EBuffChangeType.BuffId")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [LabelText("buff id")]
        public int BuffId;
        
        [ShowIf("@BuffChangeType == EBuffChangeType.Other")]
        [LabelText("buff 类型")]
        public EBuffType BuffType;
        
        [ShowIf("@BuffChangeType == EBuffChangeType.Other")]
        [LabelText("buff 正负效果")]
        public EBuffEffectType BuffEffectType;

        /// <summary>
        /// The inspector shows this only in Add mode, but _GetValidRoles reads it whatever
        /// ChangeType is. A true value left set therefore still filters targets when removing.
        /// </summary>
        [ShowIf("@ChangeType == EAddChangeMode.Add")]
        [LabelText("忽略无法添加buff的目标")]
        public bool IgnoreCannotAdd;

        [LabelText("目标类型")]
        public ETargetType TargetType;

        public override async Task Run(BattleRole role)
        {
            if (role == null)
            {
                return;
            }

            // Full buff configuration table, searched both by the Other filters and for the log
            // name below.
            var buffTable = ResManager.Instance.BuffFactory.Buffs;
            List<int> buffList = new List<int>();
            if (BuffChangeType == EBuffChangeType.BuffId)
            {
                buffList.Add(BuffId);
            }
            else
            {
                // In Other mode BuffType narrows first, then BuffEffectType narrows the result.
                // With both set to None the list stays empty and Run does nothing.
                List<BuffTableData> targetList = new List<BuffTableData>();
                if (BuffType != EBuffType.None)
                {
                    targetList = buffTable.Where(o => o.BuffType == BuffType).ToList();
                }
                if (BuffEffectType != EBuffEffectType.None)
                {
                    // If the type filter was None or matched nothing, the effect filter runs over
                    // the whole table instead. A BuffType with no matching entries plus a set
                    // effect type therefore yields every buff with that effect.
                    if (targetList != null && targetList.Count > 0)
                    {
                        targetList = targetList.Where(o => o.BuffEffectType == BuffEffectType).ToList();
                    }
                    else
                    {
                        targetList = buffTable.Where(o => o.BuffEffectType == BuffEffectType).ToList();
                    }
                }

                if (targetList != null && targetList.Count > 0)
                {
                    buffList.AddRange(targetList.Select(o => o.Id));
                }
            }

            // ChangeType is treated as a two-way choice: any value other than Add removes.
            bool isAdd = ChangeType == EAddChangeMode.Add;
            if (buffList.Count > 0)
            {
                // Targets are resolved once from the full id list, so a random target type picks
                // one role for every buff in the list. Targets kept by _GetValidRoles still get
                // AddBuff called for every buff, including ones they are immune to or already
                // hold.
                var targets = _GetTargets(role, TargetType, buffList);
                // Buffs form the outer loop. With ids [A, B] and targets [X, Y] the order is A on
                // X, A on Y, B on X, B on Y, each awaited before the next.
                for (int i = 0; i < buffList.Count; i++)
                {
                    var buffId = buffList[i];
                    for (int j = 0; j < targets.Count; j++)
                    {
                        var target = targets[j];
                        if (isAdd)
                        {
                            await BuffHelper.AddBuff(target, target, buffId);
                        }
                        else
                        {
                            await BuffHelper.RemoveBuff(target, buffId);
                        }

                        // Logging needs an active battle and a recorder, and the target must hold
                        // the buff after the change. A removal is therefore logged only when the
                        // buff survives it.
                        if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null && BuffHelper.HaveBuff(target, buffId))
                        {
                            LocalizationKeyData text = new LocalizationKeyData();
                            bool isShowUI = true;
                            var buff = buffTable.Find(o => o.Id == buffId);
                            if (buff != null)
                            {
                                text = buff.Name;
                                isShowUI = buff.IsShowUI;
                            }

                            // The initial LocalizationKeyData is non-null, so this fallback only
                            // fires when the config was found but its Name is null; buff id 1203
                            // then logs with InputText "1203". A missing config keeps the empty
                            // key and leaves isShowUI true.
                            text ??= new LocalizationGlobalKeyData { InputText = buffId.ToString() };

                            // Buffs configured with IsShowUI false change without a log entry.
                            if (isShowUI)
                            {
                                BattleSkillEffectLogData data = new BattleSkillEffectLogData { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.BuffChange, BuffId = buffId };
                                BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(data, new object[] { target, isAdd, text });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取目标集合
        /// </summary>
        private List<BattleRole> _GetTargets(BattleRole self, ETargetType type, List<int> buffId)
        {
            // Returns roles for the target type after validity and death filtering. Any
            // ETargetType not listed in the switch, and Self when the role is dead, falls through
            // with an empty list.
            List<BattleRole> result = new List<BattleRole>();
            if (self == null)
            {
                return result;
            }

            // Allies count as the role's own side when exactly one of IsAlly and the charm tag
            // holds. A charmed ally therefore hits CurWaveEnemies for AllAlly and Allies for
            // AllEnemy.
            bool isCharmed = self.HaveRoleTag(ERoleTag.BeCharmed);
            switch (type)
            {
                // Self is checked for death only in this guard. It still goes through
                // _GetValidRoles, so IgnoreCannotAdd can leave the result empty.
                case ETargetType.Self when !self.IsDeath:
                    var selfs = _GetValidRoles(new List<BattleRole> { self }, buffId);
                    result.AddRange(selfs);

                    break;
                case ETargetType.AllAlly:
                    if ((self.IsAlly && !isCharmed) || (!self.IsAlly && isCharmed))
                    {
                        var allies = _GetValidRoles(BattleHelper.FightContent.Allies, buffId);
                        for (int i = 0; i < allies.Count; i++)
                        {
                            if (!allies[i].IsDeath)
                            {
                                result.Add(allies[i]);
                            }
                        }
                    }
                    else
                    {
                        // Enemies are copied into a new list before filtering, while Allies is
                        // passed directly; _GetValidRoles only reads its input and returns a new
                        // list either way.
                        List<BattleRole> temp = new List<BattleRole>();
                        temp.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                        var enemies = _GetValidRoles(temp, buffId);
                        for (int i = 0; i < enemies.Count; i++)
                        {
                            if (!enemies[i].IsDeath)
                            {
                                result.Add(enemies[i]);
                            }
                        }
                    }

                    break;
                case ETargetType.AllEnemy:
                    if ((self.IsAlly && !isCharmed) || (!self.IsAlly && isCharmed))
                    {
                        List<BattleRole> temp = new List<BattleRole>();
                        temp.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                        var enemies = _GetValidRoles(temp, buffId);
                        for (int i = 0; i < enemies.Count; i++)
                        {
                            if (!enemies[i].IsDeath)
                            {
                                result.Add(enemies[i]);
                            }
                        }
                    }
                    else
                    {
                        var allies = _GetValidRoles(BattleHelper.FightContent.Allies, buffId);
                        for (int i = 0; i < allies.Count; i++)
                        {
                            if (!allies[i].IsDeath)
                            {
                                result.Add(allies[i]);
                            }
                        }
                    }

                    break;
                case ETargetType.RandomAlly:
                    if ((self.IsAlly && !isCharmed) || (!self.IsAlly && isCharmed))
                    {
                        // Random cases first filter to living valid roles, then draw one index
                        // with BattleHelper.RandomRange(0, Count). An empty pool adds nothing.
                        var temp = _GetValidRoles(BattleHelper.FightContent.Allies, buffId).Where(o => !o.IsDeath).ToList();
                        if (temp.Count > 0)
                        {
                            var index = BattleHelper.RandomRange(0, temp.Count);
                            result.Add(temp[index]);
                        }
                    }
                    else
                    {
                        List<BattleRole> allies = new List<BattleRole>();
                        allies.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                        var temp = _GetValidRoles(allies, buffId).Where(o => !o.IsDeath).ToList();
                        if (temp.Count > 0)
                        {
                            var index = BattleHelper.RandomRange(0, temp.Count);
                            result.Add(temp[index]);
                        }
                    }

                    break;
                case ETargetType.RandomEnemy:
                    if ((self.IsAlly && !isCharmed) || (!self.IsAlly && isCharmed))
                    {
                        List<BattleRole> enemies = new List<BattleRole>();
                        enemies.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                        var temp = _GetValidRoles(enemies, buffId).Where(o => !o.IsDeath).ToList();
                        if (temp.Count > 0)
                        {
                            var index = BattleHelper.RandomRange(0, temp.Count);
                            result.Add(temp[index]);
                        }

                    }
                    else
                    {
                        var temp = _GetValidRoles(BattleHelper.FightContent.Allies, buffId).Where(o => !o.IsDeath).ToList();
                        if (temp.Count > 0)
                        {
                            var index = BattleHelper.RandomRange(0, temp.Count);
                            result.Add(temp[index]);
                        }
                    }

                    break;
            }

            return result;
        }

        /// <summary>
        /// Keeps roles that can take at least one buff in the list. Without IgnoreCannotAdd, or
        /// with no buffs, every role in originList is kept, dead ones included.
        /// </summary>
        private List<BattleRole> _GetValidRoles(List<BattleRole> originList, List<int> buffs)
        {
            List<BattleRole> result = new List<BattleRole>();
            if (buffs.Count > 0 && IgnoreCannotAdd)
            {
                for (int i = 0; i < originList.Count; i++)
                {
                    var target = originList[i];
                    // Counts the buffs this target would reject: those it is immune to, and those
                    // it already holds whose OverlayType is Single. Ids without a config never
                    // count, so they always keep the target.
                    int circleCount = 0;
                    for (int j = 0; j < buffs.Count; j++)
                    {
                        int buff = buffs[j];
                        BuffTableData buffData = ResManager.Instance.BuffFactory.GetConfig(buff);
                        if (buffData != null)
                        {
                            if (BuffHelper.HaveImmunizationBuff(target, buff) || (BuffHelper.HaveBuff(target, buff) && buffData.OverlayType == EBuffOverlyingType.Single))
                            {
                                circleCount++;
                            }
                        }
                    }

                    // Example: with buffs [A, B], a target immune to A and already holding
                    // single-overlay B reaches 2, equal to Count, and is dropped. Blocked on A
                    // only, it reaches 1 and stays.
                    if (circleCount < buffs.Count)
                    {
                        result.Add(target);
                    }
                }
            }
            else
            {
                result.AddRange(originList);
            }

            return result;
        }
    }
}
