/*
 * Buff option that sets or clears a floor on current sanity for the roles GetTargets returns,
 * reading CurrentSan in place of hit points. Floors are added under the buff's SourceKey. OnRemove
 * clears the floor on every target it looks up, without a key.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("修改精神值底线值")]
    public class Buff_ChangeSanBottomLimitOption : BaseBuffOption
    {
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        /// <summary>
        /// Hidden in the editor while UseCurValue is set, since the current value replaces it then.
        /// </summary>
        [ShowIf("@IsRemove == false && UseCurValue == false"), LabelText("底线值")]
        public int BottomValue;
        [ShowIf("@IsRemove == false"), LabelText("使用当前值")]
        public bool UseCurValue;
        [LabelText("是否移除")]
        public bool IsRemove;
        
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (buff == null || target == null) return;
            
            // Targets are looked up on each call rather than stored.
            var sanBottomTargets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int i = 0; i < sanBottomTargets.Count; i++)
            {
                var role = sanBottomTargets[i];
                if (role.Data != null)
                {
                    if (IsRemove)
                    {
                        // Removal ignores BottomValue and UseCurValue.
                        role.Data.RemoveSanBottomLimit();
                    }
                    else
                    {
                        if (UseCurValue)
                        {
                            // Example: a role at 40 sanity gets a floor of 40; a role at 0 gets
                            // none.
                            int curData = role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan);
                            if (curData > 0)
                            {
                                role.Data.AddSanBottomLimit(curData, buff.SourceKey);
                            }
                        }
                        else if (BottomValue > 0)
                        {
                            // Reached only when UseCurValue is off; a value of 0 or below adds
                            // nothing.
                            role.Data.AddSanBottomLimit(BottomValue, buff.SourceKey);
                        }
                    }
                }
            }
        }
        
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if (buff == null || target == null) return;
            
            var sanBottomTargets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int i = 0; i < sanBottomTargets.Count; i++)
            {
                var role = sanBottomTargets[i];
                if (role.Data != null)
                {
                    // Runs whether or not OnAction added a floor.
                    role.Data.RemoveSanBottomLimit();
                }
            }
        }
    }
}
