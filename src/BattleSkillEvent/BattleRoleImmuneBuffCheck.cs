/*
 * Condition that passes when the role's immune-buff list contains the configured buff id (IsExist
 * true) or lacks it (IsExist false).
 */
using Game;
using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    /// <summary>
    /// 角色免疫Buff检测
    /// </summary>
    [LabelText("角色免疫Buff检测")]
    public class BattleRoleImmuneBuffCheck : BattleSkillBaseCheck
    {
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [LabelText("buff id")] 
        public int Id;

        [LabelText("存在")] public bool IsExist;
        
        public override bool IsReach(Game.BattleRole source)
        {
            // FindAll counts every matching entry, so a duplicated id still just counts as
            // present; only zero versus non-zero matters.
            var res = source.Data.ImmuneBuffData.Buffs.FindAll(o => o == Id);
            if (!IsExist)
            {
                return res.Count == 0;
            }

            return res.Count > 0;
        }
    }
}
