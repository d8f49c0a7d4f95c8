/*
 * Applies the option's recover value to every role model among its target actors.
 */
using System;
using System.Linq;
using MOD;

namespace Battle.CoreLogic
{
    public partial class BattleSkillEvent
    {
        [Serializable]
        public class RecoverOption : BattleSkillBaseOption
        {
            //恢复的目标
            public ETargetType TargetType;
            //恢复的数值
            public string RecoverValue;
        }

        public void RecoverEvent(BattleSkillBaseOption optionBase)
        {
            var option = optionBase as RecoverOption;

            // A null RecoverValue skips the event entirely.
            if (option.RecoverValue == null) return;
            var Targets = _context.GetActors(option.TargetType);

            // Actors that are not RoleModel are skipped; the RecoverValue string is passed through
            // as is for HandleRecover to interpret.
            foreach (var target in Targets.OfType<RoleModel>())
            {
                RoleBattleHelper.HandleRecover(target, option.RecoverValue);
            }
        }
    }
}
