/*
 * Registers or removes a damage modifier on each role chosen by GetTargets, keyed by the buff's
 * SourceKey. The modifier goes into either the caused-damage or the received-damage change data.
 * It is either a percentage with a floor value or a fixed amount, and the amount can be multiplied
 * by the layer count of another buff on that target. Enabling and disabling the buff route to the
 * same add and remove paths, and IsRemove turns OnAction into a removal.
 */
using System;
using System.Collections.Generic;
using Game;
using System.Threading.Tasks;
using Game.SkillData;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("增减伤效果配置")]
    public class Buff_ChangeAddOrReducePercentOption : BaseBuffOption
    {
        [LabelText("目标类型")]
        public BaseBuffOption.EBuffOptionTargetType TargetType;
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        [ShowIf("@IsRemove == false")]
        [LabelText("按固定数值增减伤")]
        public bool ChangeByValue;
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [ShowIf("@ChangeByBuff")]
        public int BuffId;
        /// <summary>
        /// When set, the amount is multiplied by the current layer of BuffId on each target; if
        /// that buff is absent there, the amount is left unchanged.
        /// </summary>
        [ShowIf("@ChangeByValue", true)]
        [LabelText("受buff层数影响")]
        public bool ChangeByBuff;
        [ShowIf("@IsRemove == false && ChangeByValue == false")]
        [LabelText("增减伤比例")]
        public float Percent;
        [ShowIf("@IsRemove == false && ChangeByValue == false")]
        [LabelText("保底数值")]
        public int FloorValue;
        [ShowIf("@IsRemove == false && ChangeByValue == true")]
        [LabelText("增减伤数值")]
        public int ChangeValue;
        [LabelText("增减伤类型")]
        public EHitType ChangeType;
        [ShowIf("@IsRemove == false")]
        [LabelText("伤害类型")]
        public List<EDamageType> DamageTypes = new List<EDamageType>();
        [LabelText("是否移除")]
        public bool IsRemove;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (IsRemove)
            {
                await OnRemove(buff, target);
            }
            else
            {
                List<BattleRole> targets = GetTargets(buff, target, TargetType, TargetAddData);
                for (int i = 0; i < targets.Count; i++)
                {
                    // Example: ChangeValue 5 and BuffId at 3 layers on this target give 15, while
                    // another target without that buff gets 5.
                    int value = ChangeValue;
                    if (ChangeByBuff)
                    {
                        BuffData buffData = BuffHelper.GetBuff(targets[i], BuffId);
                        if(buffData != null)
                        {
                            value *= buffData.CurLayer;
                        }
                    }
                    switch (ChangeType)
                    {
                        case EHitType.CauseDamage:
                            // ChangeByValue, Percent, the computed value, FloorValue and
                            // DamageTypes are passed through, and SourceKey identifies the entry
                            // for later removal.
                            targets[i].Data.CauseDamageChangePercentData.Add(buff.SourceKey, ChangeByValue, Percent, value, FloorValue, DamageTypes);
                            break;
                        case EHitType.BeDamaged:
                            targets[i].Data.BeDamageChangePercentData.Add(buff.SourceKey, ChangeByValue, Percent, value, FloorValue, DamageTypes);
                            break;
                    }
                }
            }
        }
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            // Targets are resolved again at removal time, and the SourceKey entry is removed from
            // the side chosen by ChangeType.
            List<BattleRole> targets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int i = 0; i < targets.Count; i++)
            {
                switch (ChangeType)
                {
                    case EHitType.CauseDamage:
                        targets[i].Data.CauseDamageChangePercentData.Remove(buff.SourceKey);
                        break;
                    case EHitType.BeDamaged:
                        targets[i].Data.BeDamageChangePercentData.Remove(buff.SourceKey);
                        break;
                }
            }
        }
        /// <summary>
        /// Enabling runs the full OnAction path, so with IsRemove set, enabling removes instead of
        /// adding.
        /// </summary>
        public override async Task OnEnable(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            await OnAction(buff, target, paramArgs);
        }
        public override async Task OnDisable(BuffData buff, BattleRole target)
        {
            await OnRemove(buff, target);
        }
        public enum EHitType
        {
            [LabelText("造成伤害")]
            CauseDamage,
            [LabelText("受到伤害")]
            BeDamaged,
        }
    }
}
