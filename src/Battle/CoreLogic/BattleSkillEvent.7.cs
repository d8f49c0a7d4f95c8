/*
 * Applies puppet control with the selected item. The priority skill id, the backup skill id and
 * the item id go to the processor. When a buff comes back, a buff-change operation is queued at
 * the next skill event and the item is deleted.
 */
using System;
using UnityEngine;

namespace Battle.CoreLogic
{
    public partial class BattleSkillEvent
    {
        [Serializable]
        public class PuppetControlOption : BattleSkillBaseOption
        {
            //优先技能
            public int PrioritySkill;
            //后备技能
            public int BackupSkill;
        }

        /// <summary>
        /// 傀儡操控技能
        /// </summary>
        /// <param name="optionBase"></param>
        private void PuppetControlSkillOption(BattleSkillBaseOption optionBase)
        {
            var option = optionBase as PuppetControlOption;

            if (_event.RuntimeSkill == null) return;
            var Role = _context.GetActor(ETargetType.Owner) as RoleModel;
            // The owner has to be a RoleModel with a non-null BattleModelId.
            if (Role == null || Role.BattleModelId == null) return;
            var selectItem = _context.Filter.ItemSelect.Item;
            // The selected item must exist and its ItemType must match the runtime skill's;
            // otherwise nothing happens.
            if (selectItem == null || _event.RuntimeSkill.ItemType != selectItem.ItemType) return;

            var Buff = CustomBattleSkillProcessor.ProcessPuppetControlBuffResult(_context, option.PrioritySkill, option.BackupSkill,
                     selectItem.Id);

            // A null buff queues nothing and leaves the selected item in place.
            if (Buff == null) return;

            //操控成功
            _context.Processor.ClientWalkLaterSkill(_context.CurrentSkillEventIndex + 1,
                    new MessageBuffChangeSkillOperation { RoleId = Role.ClientId, Id = Buff.RuleElementInfo.Id }, true);

            _context.ItemProxy.DeleteItem(selectItem.Id);
        }
    }
}
