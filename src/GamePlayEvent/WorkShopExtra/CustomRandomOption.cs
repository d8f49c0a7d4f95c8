/*
 * Picks one RandomOptionData entry at random by weight and runs its Opts through
 * BattleHelper.TriggerOpts. The chance of each entry is its TarRandomValue divided by the sum of
 * all weights. At most one entry runs per call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GamePlayEvent.ModuleGamePlay;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayEvent.WorkShopExtra
{
    [LabelText("随机数据")]
    public class RandomOptionData: MOD_ES3Data
    {
        [LabelText("随机权重值")]
        [OnValueChanged("OnChangeRandomValue")]
        public int TarRandomValue;
        [LabelText("事件列表")]
        public List<BaseOption> Opts = new List<BaseOption>();
        /// <summary>
        /// Called by the inspector when the weight is edited; it raises negative weights to 0.
        /// </summary>
        public void OnChangeRandomValue()
        {
            if(TarRandomValue<=0)
            {
                TarRandomValue = 0;
            }
        }
    }
    [LabelText("随机执行")]
    [HelpLink("https://mod-guide.example/events#m5bT9")]
    public class CustomRandomOption : BaseOption
    {
        [LabelText("配置数据")]
        public List<RandomOptionData> AllDatas = new List<RandomOptionData>();
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (AllDatas == null || AllDatas.Count <= 0)
            {
                return;
            }
            int total_value = 0;
            for (int i = 0; i < AllDatas.Count; i++)
            {
                total_value += AllDatas[i].TarRandomValue;
            }
            // Unity's integer Random.Range excludes its maximum, so the roll lies in 0 to total-1.
            // Example: weights 1 and 3 give a total of 4. A roll of 0 picks the first entry and
            // rolls of 1 to 3 pick the second.
            int curent_value = Random.Range(0, total_value);
            int curent_index = 0;
            for (int i = 0; i < AllDatas.Count; i++)
            {
                RandomOptionData data = AllDatas[i];
                curent_index += data.TarRandomValue;
                // Zero-weight entries never satisfy this check. If every weight is 0, the roll is
                // 0, nothing matches and no options run.
                if (curent_value < curent_index)
                {
                    await BattleHelper.TriggerOpts(data.Opts,element);
                    break;
                }
            }
        }
    }
}
