/*
 * Base type for one effect an item applies when used. Subclasses override Run to act on a single
 * target, and Enter fans one use out over every target, skipping eat-only uses on targets that
 * cannot eat. GetOptionLocalization and GetNumChangeData supply display text and number details.
 * Unless overridden, they return an empty string and null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Sirenix.OdinInspector;
using ES3Internal;
using GamePlayEvent;
using Game;

namespace MOD
{
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class ItemBaseOption : MOD_ES3Data
    {
        [HideInInspector]
        public string SourceKey;
        [ES3NonSerializable][HideInInspector]
        public ItemInfoData InfoData;
        public virtual async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {

        }

        public virtual async Task Enter(MOD_Dynamic_Item item, ItemInfoData infoData, BattleRole source, List<BattleRole> targets, MOD_Dynamic_Item sourceItem = null)
        {
            // Stored before the loop so Run overrides can read the info of the current use.
            InfoData = infoData;
            for (int j = 0; j < targets.Count; j++)
            {
                // An item whose use tag is Eat is applied only to targets whose IsCanFood
                // attribute is set. Any other tag, a null info or a target without Data always
                // runs.
                if (targets[j].Data == null || targets[j].Data.SystemAttribute.IsCanFood.Value || infoData == null || infoData.UseTag != EItemUseTag.Eat)
                {
                    await Run(item, source, targets[j], sourceItem);
                }
            }
        }

        public virtual string GetOptionLocalization()
        {
            return "";
        }

        /// <summary>
        /// 获取展示的数字变化数据
        /// </summary>
        /// <returns></returns>
        public virtual List<UIItemManagementNumDetailElementData> GetNumChangeData()
        {
            return null;
        }

        [ES3NonSerializable]
        public class ItemTmpRecordBaseData
        {
            public BattleRole SourceRole;
        }
    }

}
