/*
 * Serialized data linking a battle skill trigger type to condition checks and options; on new
 * instances both lists start empty rather than null.
 */
using System.Collections.Generic;
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace MOD
{
    public class BattleTriggerData : MOD_ES3Data
    {
        public EBattleSkillTrigger TriggerType;

        [LabelText("检测条件")]
        public List<BaseBranchCheck> Checks = new List<BaseBranchCheck>();

        [LabelText("效果列表")]
        public List<BaseOption> Options = new List<BaseOption>();
    }
}
