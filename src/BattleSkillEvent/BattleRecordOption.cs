/*
 * Adds or removes a named record in the current fight, and does nothing outside battle. With
 * IsAddRecord set, Key, Count and Value go to AddBattleRecord. Otherwise the entry under Key is
 * removed, and Count and Value are ignored.
 */
using UnityEngine;
using Game;
using Sirenix.OdinInspector;
using System;
using System.Threading.Tasks;

namespace BattleSkillEvent
{
    [LabelText("战斗记录管理")]
    [HelpLink("https://help.example/battle-skill-options#VMIK8")]
    public class BattleRecordOption : BattleSkillBaseOption
    {
        [LabelText("添加记录")]
        public bool IsAddRecord;
        [LabelText("记录key")]
        public string Key;
        /// <summary>
        /// Count and Value are shown in the inspector only when adding, since removal uses Key
        /// alone.
        /// </summary>
        [LabelText("记录次数")]
        [ShowIf("@IsAddRecord", true)]
        public int Count;
        [LabelText("记录值")]
        [ShowIf("@IsAddRecord", true)]
        public float Value;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if(BattleHelper.IsInBattle == false)
            {
                return;
            }
            if (IsAddRecord)
            {
                BattleHelper.FightContent.AddBattleRecord(this.Key, this.Count, this.Value);
            }
            else
            {
                BattleHelper.FightContent.RemoveBattleRecord(this.Key);
            }
        }
    }
}
