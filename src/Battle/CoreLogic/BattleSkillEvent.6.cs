/*
 * Turns two selected items into a buff for the owner. The option's buff id and both item ids go to
 * the processor. When it returns a buff, a buff-change operation for the owner is queued at the
 * next skill event and both items are deleted.
 */
using System;
using UnityEngine;

namespace Battle.CoreLogic
{
    public partial class BattleSkillEvent
    {
        [Serializable]
        public class PsychicDominationOption: BattleSkillBaseOption
        {
            //buffId
            public int Id;
        }

        /// <summary>
        /// 灵能统御
        /// </summary>
        /// <param name="optionBase"></param>
        private void PsychicDominationSkillOption(BattleSkillBaseOption optionBase)
        {
            var option = optionBase as PsychicDominationOption;

            // Requires a runtime skill, an owner that is a RoleModel, and items at both index 0
            // and index 1 of the multi-item selection.
            if (_event.RuntimeSkill == null) return;
            var Role = _context.GetActor(ETargetType.Owner);
            if (Role is not RoleModel owner) return;
            var selectItem1 = _context.Filter.MultiItemSelect.GetItem(0);
            var selectItem2 = _context.Filter.MultiItemSelect.GetItem(1);
            if (selectItem1 == null || selectItem2 == null) return;

            var Buff = CustomBattleSkillProcessor.ProcessPuppetControlBuffResult(_context, option.Id,
                selectItem1.Id, selectItem2.Id);

            // A null buff ends the event with both items kept; on success the operation is queued
            // at CurrentSkillEventIndex + 1, e.g. 4 when the current event is 3.
            if (Buff == null) return;

            //操控成功
            _context.Processor.ClientWalkLaterSkill(_context.CurrentSkillEventIndex + 1,
                new MessageBuffChangeSkillOperation { RoleId = owner.ClientId, Id = Buff.RuleElementInfo.Id }, true);

            // The items are deleted only after the operation has been queued, so a failed buff
            // consumes neither of them.
            _context.ItemProxy.DeleteItem(selectItem1.Id);
            _context.ItemProxy.DeleteItem(selectItem2.Id);
        }
    }
}
