/*
 * Buff option that sets or clears a floor on current hit points for the roles GetTargets returns.
 * OnRemove clears the floor on the target set it looks up. Floors are added under the buff's
 * SourceKey, while removal passes no key.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("修改血量底线值")]
    public class Buff_ChangeHpBottomLimitOption : BaseBuffOption
    {
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        [ShowIf("@IsRemove == false"), LabelText("底线值")]
        public int BottomValue;
        /// <summary>
        /// Takes precedence over BottomValue when both are set.
        /// </summary>
        [ShowIf("@IsRemove == false"), LabelText("使用当前值")]
        public bool UseCurValue;
        [LabelText("是否移除")]
        public bool IsRemove;

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (buff == null || target == null) return;
            
            // Targets are looked up on each call rather than stored.
            var hpBottomTargets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int i = 0; i < hpBottomTargets.Count; i++)
            {
                var role = hpBottomTargets[i];
                if (role.Data != null)
                {
                    if (IsRemove)
                    {
                        // Clearing runs regardless of BottomValue and UseCurValue.
                        role.Data.RemoveHpBottomLimit();
                    }
                    else
                    {
                        if (UseCurValue)
                        {
                            int curData = role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
                            // A role at 0 hit points gets no floor from its current value.
                            if (curData > 0)
                            {
                                role.Data.AddHpBottomLimit(curData, buff.SourceKey);
                            }
                        }
                        else if (BottomValue > 0)
                        {
                            // A BottomValue of 0 or below adds nothing.
                            role.Data.AddHpBottomLimit(BottomValue, buff.SourceKey);
                        }
                    }
                }
            }
        }
        
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if (buff == null || target == null) return;
            
            var hpBottomTargets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int i = 0; i < hpBottomTargets.Count; i++)
            {
                var role = hpBottomTargets[i];
                if (role.Data != null)
                {
                    // Cleared even when IsRemove was set and nothing had been added.
                    role.Data.RemoveHpBottomLimit();
                }
            }
        }
    }
}
