/*
 * Rewrites a ChangeAttrData passed as the first extra argument by copying in the five configured
 * fields. Since it is the same instance, the caller's object holds the configured values once
 * OnAction returns. Without such an argument nothing happens.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("修改属性变化数据")]
    public class Buff_SetChangeAttrDataOption : BaseBuffOption
    {
        public ChangeAttrData ChangeData = new ChangeAttrData();
        
        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            if (paramArgs == null || paramArgs.Length == 0)
            {
                return;
            }

            if (paramArgs[0] is ChangeAttrData)
            {
                ChangeAttrData changeAttrData = paramArgs[0] as ChangeAttrData;
                changeAttrData.RoleAttr = ChangeData.RoleAttr;
                changeAttrData.RoleExAttr = ChangeData.RoleExAttr;
                changeAttrData.RoleSkill = ChangeData.RoleSkill;
                changeAttrData.RoleSystemAttr = ChangeData.RoleSystemAttr;
                changeAttrData.ExDiceData = ChangeData.ExDiceData;
            }
        }
    }
}
