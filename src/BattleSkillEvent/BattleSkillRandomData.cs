/*
 * Editor-configured random battle-skill event: a weight value paired with the list of options it
 * runs.
 */
using MOD;
using Newtonsoft.Json;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Newtonsoft.Json.Linq;

namespace BattleSkillEvent
{
    /// <summary>
    /// 战技随机事件
    /// </summary>
    public class BattleSkillRandomData : MOD_ES3Data
    {
        /// <summary>
        /// Weight this entry contributes when a random event is chosen.
        /// </summary>
        [LabelText("随机权重值")]
        public int  TarRandomValue = 0;
        [LabelText("事件列表")]
        public List<BattleSkillBaseOption> SkillOpts = new List<BattleSkillBaseOption>();
    }
}
