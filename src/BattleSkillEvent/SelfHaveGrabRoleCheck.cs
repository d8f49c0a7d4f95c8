/*
 * Reports whether the source currently holds a grabbed role, meaning GrabData exists and has a
 * Role set. A null source or missing grab data counts as not grabbing, so with Not set the check
 * passes.
 */
using MOD;
using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    [LabelText("检查自身是否有已抓取对象")]
    [HelpLink("https://wiki.example/battle-checks#ufNX6")]
    public class SelfHaveGrabRoleCheck : BattleSkillBaseCheck
    {
        [LabelText("取反")]
        public bool Not;
        
        public override bool IsReach(Game.BattleRole source)
        {
            bool result = false;
            if (source != null &&
                source.GrabData != null)
            {
                if (source.GrabData.Role != null)
                {
                    result = true;
                }
            }

            if (Not)
            {
                return !result;
            }
            
            return result;
        }
    }
}
