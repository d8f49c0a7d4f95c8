/*
 * Applies one buff change to each resolved target: it adds a buff a configured or dice-rolled
 * number of times, removes one buff or every buff of an effect type, or sets a buff's layer count.
 * Run resolves the targets once, applies the chosen mode to each target in turn, and then writes a
 * log entry for that target when a battle is running and a log recorder exists. OnClear removes
 * BuffId from the targets again, but only when IsTemp is set, which pairs it with the Add mode.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MOD;
using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    [LabelText("Buff 变化")]
    [HelpLink("https://docs.example/battle-skill-events#GmPHP")]
    public class BuffChangeOption : BattleSkillBaseOption
    {
        [LabelText("变化类型")]
        public EAddChangeMode ChangeType;

        /// <summary>
        /// BuffId is hidden in the editor while removing by effect type, because that mode picks
        /// buffs by type. Run still uses BuffId to look up the log name in every mode.
        /// </summary>
        [ShowIf("@RemoveByEffectType == false", true)]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [LabelText("buff id")]
        public int BuffId;

        [LabelText("目标类型")]
        public ETargetType TargetType;

        [ShowIf("@ChangeType ==EAddChangeMode.SetLayer", true)]
        [LabelText("改变层数")]
        public int LayerValue;

        /// <summary>
        /// Only read in the SetLayer branch, where it is passed to ChangeLayer as its last
        /// argument.
        /// </summary>
        [ShowIf("@ChangeType ==EAddChangeMode.SetLayer", true)]
        [LabelText("修改buff层数的首回合不生效")]
        public bool IgnoreLayerChangeOnFirstRound;

        /// <summary>
        /// Only read by OnClear. When it is set, OnClear removes BuffId from the targets that
        /// OnClear resolves.
        /// </summary>
        [ShowIf("@ChangeType == EAddChangeMode.Add", true)]
        [LabelText("临时修改")]
        public bool IsTemp;

        [ShowIf("@ChangeType ==EAddChangeMode.Add", true)]
        [LabelText("自定义添加次数")]
        public bool CustomChangeCount;

        /// <summary>
        /// Dice text parsed by DiceValueData. When CustomChangeCount is off or this text is empty,
        /// Run adds the buff exactly once.
        /// </summary>
        [ShowIf("@CustomChangeCount == true && ChangeType ==EAddChangeMode.Add", true)]
        [LabelText("添加次数")]
        public string ChangeCount;

        [ShowIf("@ChangeType ==EAddChangeMode.Remove", true)]
        [LabelText("依据buff效果类型移除")]
        public bool RemoveByEffectType;

        [ShowIf("@RemoveByEffectType == true", true)]
        [LabelText("buff 效果类型")]
        public EBuffEffectType BuffEffectType;

        /// <summary>
        /// Buff ids that are kept even when their effect type matches BuffEffectType.
        /// </summary>
        [ShowIf("@RemoveByEffectType == true", true)]
        [LabelText("排除列表")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public List<int> ExceptList = new List<int>();

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (data == null)
            {
                return;
            }

            var targets = GetTargets(data, TargetType, param);
            // Used only to find the buff's display name and UI flag for the log.
            var buffTable = Singleton<ResManager>.Instance.BuffFactory.Buffs;
            for (int i = 0; i < targets.Count; i++)
            {
                // Tells the log whether the change was an add. It stays false for both Remove and
                // SetLayer.
                bool isAdd = false;
                switch (ChangeType)
                {
                    case EAddChangeMode.Add:
                    {
                        isAdd = true;
                        var changeCount = 1;
                        if (CustomChangeCount && !string.IsNullOrEmpty(ChangeCount))
                        {
                            var value = new DiceValueData();
                            value.FreshDiceValue(ChangeCount);
                            // Rolled again for every target, so targets can receive different
                            // counts. A roll of 0 or less makes the loop below add nothing.
                            changeCount = value.GetValue();
                        }

                        for (int j = 0; j < changeCount; j++)
                        {
                            await BuffHelper.AddBuff(targets[i], data.Self, BuffId);
                        }

                        break;
                    }
                    case EAddChangeMode.Remove:
                    {
                        isAdd = false;
                        if (RemoveByEffectType)
                        {
                            // Ids are collected first and removed in a second pass, so no
                            // RemoveBuff call runs while BuffList is being scanned by index.
                            List<int> toRemoveBuffs = new List<int>();
                            for (int j = 0; j < targets[i].Data.BuffList.Count; j++)
                            {
                                var buff = targets[i].Data.BuffList[j];
                                // Buffs whose Config is null never match, and neither do ids in
                                // ExceptList.
                                if (buff.Config !=null && buff.Config.BuffEffectType == BuffEffectType &&
                                    !ExceptList.Contains(buff.Id))
                                {
                                    toRemoveBuffs.Add(buff.Id);
                                }
                            }

                            for (int j = 0; j < toRemoveBuffs.Count; j++)
                            {
                                var removeBuffId = toRemoveBuffs[j];
                                await BuffHelper.RemoveBuff(targets[i], removeBuffId);
                            }
                        }
                        else
                        {
                            await BuffHelper.RemoveBuff(targets[i], BuffId);
                        }

                        break;
                    }
                    case EAddChangeMode.SetLayer:
                    {
                        // A target that does not hold BuffId is skipped, and only its log entry is
                        // still written.
                        var buff = BuffHelper.GetBuff(targets[i], BuffId);
                        if (buff != null)
                        {
                            await buff.ChangeLayer(targets[i], LayerValue, false, IgnoreLayerChangeOnFirstRound);
                        }

                        break;
                    }
                }
                
                if (BattleHelper.IsInBattle)
                {
                    if (BattleHelper.FightContent.LogRecorder != null)
                    {
                        var attrName = new LocalizationKeyData();
                        var showUI = true;
                        // When the table has no entry for BuffId, the name stays an empty key and
                        // showUI stays true, so the entry is still logged.
                        var buffKey = buffTable.Find((o) => o.Id == BuffId);
                        if (buffKey != null)
                        {
                            attrName = buffKey.Name;
                            showUI = buffKey.IsShowUI;
                        }

                        // A table entry with a null Name falls back to the buff id as plain text,
                        // for example "1203" for id 1203.
                        if (attrName == null)
                        {
                            attrName = new LocalizationGlobalKeyData(){InputText = BuffId.ToString()};
                        }

                        if (showUI)
                        {
                            var log = new BattleSkillEffectLogData { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.BuffChange, BuffId = BuffId  };
                            BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(log, targets[i], isAdd, attrName);
                        }
                    }
                }
            }
        }

        public override async Task OnClear(BattleActiveBehaviorData data)
        {
            if (data == null)
            {
                return;
            }

            if (IsTemp)
            {
                // Unlike Run, this call passes no ParamTransmitionData, so targets are resolved
                // without the parameters Run received.
                var targets = GetTargets(data, TargetType);
                for (int i = 0; i < targets.Count; i++)
                {
                    await BuffHelper.RemoveBuff(targets[i], BuffId);
                }
            }
        }
    }
}
