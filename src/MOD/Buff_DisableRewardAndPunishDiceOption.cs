/*
 * Turns off reward dice, punish dice or both for one kind of check on each selected role, or takes
 * that change back. OnAction records the rule against the buff's source key, or, when IsRemove is
 * set, deletes the record under that key. OnRemove always deletes it, so the key ties each record
 * to the buff that made it.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("奖惩骰失效效果")]
    public class Buff_DisableRewardAndPunishDiceOption : BaseBuffOption
    {
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;
        
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        
        [LabelText("骰子类型")]
        public EDiceValueType DiceValueType;
        
        [ShowIf("@DiceValueType == EDiceValueType.Attr")]
        [LabelText("基础属性")]
        public EHeroAttribute Attr;
        
        [ShowIf("@DiceValueType == EDiceValueType.Skill")]
        [LabelText("技能")]
        public GamePlayEvent.EExploreSkill Skill;
        
        [ShowIf("@DiceValueType == EDiceValueType.ExtraAttr")]
        [LabelText("二级属性")]
        public ERoleExtraAttribute ExtraAttr;
        
        /// <summary>
        /// Only one of the two dice flags can be shown at a time in the inspector; if both are
        /// false, OnAction does nothing.
        /// </summary>
        [ShowIf("@DisablePunishDice == false")]
        [LabelText("奖励骰失效")]
        public bool DisableRewardDice;
        
        [ShowIf("@DisableRewardDice == false")]
        [LabelText("惩罚骰失效")]
        public bool DisablePunishDice;

        [LabelText("是否移除")]
        public bool IsRemove;

        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            // A missing buff, a None dice type, or no dice flag set ends the call before any
            // target is touched, even when IsRemove is set.
            if (buff == null || DiceValueType == EDiceValueType.None || (!DisableRewardDice && !DisablePunishDice))
            {
                return;
            }
            var targets = GetTargets(buff, target, TargetType, TargetAddData);
            for (var i = 0; i < targets.Count; i ++)
            {
                var tmp = targets[i];
                if (tmp.Data != null)
                {
                    if (IsRemove)
                    {
                        tmp.Data.RemoveDisableRewardAndPunishRecord(buff.SourceKey);
                    }
                    else
                    {
                        // val packs the chosen enum as an int, picked by dice type: Skill and
                        // Unite both use the Skill field, Custom uses 0, and any other type keeps
                        // 0.
                        var val = 0;
                        switch (DiceValueType)
                        {
                            case EDiceValueType.Attr:
                                val = (int)Attr;
                                break;
                            case EDiceValueType.Skill:
                            case EDiceValueType.Unite:
                                val = (int)Skill;
                                break;
                            case EDiceValueType.ExtraAttr:
                                val = (int)ExtraAttr;
                                break;
                            case EDiceValueType.Custom:
                                val = 0;
                                break;
                        }
                        tmp.Data.AddDisableRewardAndPunishRecord(DiceValueType, val, DisableRewardDice, DisablePunishDice, buff.SourceKey);
                    }
                }
            }
        }

        public override async Task OnRemove(BuffData buff, Game.BattleRole target)
        {
            // Removal does not depend on the dice settings, so it clears the record even for a
            // setup that OnAction skipped.
            var targets = GetTargets(buff, target, TargetType, TargetAddData);
            for (var i = 0; i < targets.Count; i ++)
            {
                var tmp = targets[i];
                if (tmp.Data != null)
                {
                    tmp.Data.RemoveDisableRewardAndPunishRecord(buff.SourceKey);
                }
            }
        }
    }
}
