/*
 * Maps one battle scene type to its pool of integer random event entries.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;

namespace MOD
{
    public class BattleSceneRandomEventRecord: MOD_ES3Data
    {
        [LabelText("战斗场景类型")]
        public EBattleSceneType SceneType;
        
        [LabelText("随机事件池")]
        public List<int> RandomEvents = new List<int>();
    }
}
