/*
 * Base for buff conditions: IsReach fails unless a subclass overrides it. GetTargets resolves
 * roles by building a new BaseBuffOption on each call and delegating to its GetTargets.
 */
using System.Collections.Generic;
using Game;

namespace MOD
{
    public class BaseBuffCheck : MOD_ES3Data
    {
        public virtual bool IsReach(BuffData data, params object[] args)
        {
            return false;
        }

        public List<BattleRole> GetTargets(BuffData buff, BattleRole buffTarget, BaseBuffOption.EBuffOptionTargetType targetType, BaseBuffOption.BuffTargetAdditionalData targetAddData)
        {
            BaseBuffOption option = new BaseBuffOption();
            return option.GetTargets(buff, buffTarget, targetType, targetAddData);
        }
    }
}
