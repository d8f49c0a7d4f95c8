using System.Collections.Generic;
using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    [LabelText("列表检定")]
    public class CheckListOption : BattleSkillBaseCheck
    {
        [LabelText("检定列表")]
        public List<BattleSkillBaseCheck> Checks = new List<BattleSkillBaseCheck>();

        [LabelText("任一通过即可")]
        public bool AnyReach;

        /// <summary>
        /// AnyReach false means every check must pass, and an empty list passes. AnyReach true
        /// means the first passing check wins, and an empty list or one with no passing check
        /// fails. Null Checks or null source fails.
        /// </summary>
        public override bool IsReach(Game.BattleRole source)
        {
            if (Checks != null
                && source != null)
            {
                bool reach = !AnyReach;
                for (int i = 0; i < Checks.Count; i++)
                {
                    if (Checks[i].IsReach(source))
                    {
                        if (AnyReach)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (!AnyReach)
                        {
                            reach = false;
                            break;
                        }
                    }
                }
                return reach;
            }
            return false;
        }
    }

}
