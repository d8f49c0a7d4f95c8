/*
 * Asks the target manager for another target when every configured check on the option passes, and
 * logs each check result it evaluates.
 */
using System;
using System.Collections.Generic;
using MOD;
using UnityEngine;

namespace Battle.CoreLogic
{
    public partial class BattleSkillEvent
    {
        [Serializable]
        public class ReselectTargetOption : BattleSkillBaseOption
        {
            //过滤器
            public List<BattleSkillBaseCheck> Checks;
        }

        public void ReselectTargetEvent(BattleSkillBaseOption optionBase)
        {
            var option = optionBase as ReselectTargetOption;
            if (option == null) return;

            //是否重选
            var flag = true;

            // After the first failing check, flag stays false and later checks are neither judged
            // nor logged; an empty Checks list leaves flag true, so the target is reselected.
            foreach (var check in option.Checks)
            {
                if (flag)
                {
                    flag = _checkJudge(check);
                    Debug.Log("[BattleSkill] ReselectTarget Check Result: " + flag);
                }
            }

            if (flag)
            {
                _targetMgr.SelectAnotherTarget();
            }
        }
    }
}
