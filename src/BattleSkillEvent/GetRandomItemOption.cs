/*
 * Gives each resolved target one item drawn at random from a configured pool of item ids.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("获取随机道具")]
    [HelpLink("https://wiki.example/battle-skill-options#M8sGD")]
    public class GetRandomItemOption : BattleSkillBaseOption
    {
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        [LabelText("道具池")]
        public List<int> Items = new List<int>();

        [LabelText("目标类型")]
        public ETargetType TargetType;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // An empty pool returns before targets are resolved, since indexing into it would
            // otherwise fail.
            if (Items == null || Items.Count == 0)
            {
                return;
            }
            
            List<BattleRole> targets = GetTargets(data, TargetType, param);
            if (targets != null)
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    // A new draw is made for each target, so targets can get different items or
                    // the same one.
                    int itemId = Items[BattleHelper.RandomRange(0,Items.Count)];
                    await targets[i].Data.AddItem(itemId);
                }
            }
        }
    }
}
