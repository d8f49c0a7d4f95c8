/*
 * While the dice panel is open, flips the sign of a role's extra-dice record once and applies an
 * attribute change for that flip. The record is found by the NPC's RoleKey for non-hero roles, or
 * as the hero-flagged record for heroes. Both configured changes are cloned, then scaled through
 * BattleHelper.DoubleChangeValue with the absolute dice count before one of them is applied.
 */
using System;
using Game;
using System.Threading.Tasks;
using UnityEngine;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("奖惩骰逆转")]
    public class Buff_ReversalExtraDiceBuff : BaseBuffOption
    {
        [LabelText("惩罚骰转奖励骰属性变化")]
        public ChangeAttrData DataA;
        [LabelText("奖励骰转惩罚骰属性变化")]
        public ChangeAttrData DataB;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            // Cloning keeps the configured DataA and DataB unchanged when the copies are scaled
            // below.
            ChangeAttrData dataA = GameHelper.Clone(DataA);
            ChangeAttrData dataB = GameHelper.Clone(DataB);
            if(PrefabSingleton<UIDicePanel>.Instance.IsOpen)
            {
                RoleExDiceRecordData record = null;
                if (!target.IsHero)
                {
                    string roleKey = "";
                    if (target.Model != null && target.Model.MapModel != null && target.Model.MapModel.Npc != null)
                    {
                        roleKey = target.Model.MapModel.Npc.GetNpcUnitData().RoleKey;
                    }
                    if (!string.IsNullOrEmpty(roleKey))
                    {
                        record = PrefabSingleton<UIDicePanel>.Instance.RoleExDiceRecords.Find((o) => { return (o.RoleKey == roleKey); });
                    }
                }
                else
                {
                    record = PrefabSingleton<UIDicePanel>.Instance.RoleExDiceRecords.Find((o) => { return (o.IsHero); });
                }
                // IsReverse marks the record as already reversed, so a second application against
                // the same record does nothing.
                if (record != null && !record.IsReverse)
                {
                    record.IsReverse = true;
                    dataA = BattleHelper.DoubleChangeValue(dataA, Mathf.Abs(record.ExDiceCount));
                    dataB = BattleHelper.DoubleChangeValue(dataB, Mathf.Abs(record.ExDiceCount));
                    // A positive count means bonus dice are turning into penalty dice, so DataB is
                    // applied; otherwise DataA is applied.
                    if (record.ExDiceCount > 0)
                    {
                        await target.Data.ChangeAttr(true, dataB);
                    }
                    else
                    {
                        await target.Data.ChangeAttr(true, dataA);
                    }
                    // Example: a count of 2 applies DataB with factor 2 and becomes -2; a count of
                    // 0 applies DataA with factor 0 and stays 0.
                    record.ExDiceCount *= -1;
                }
            }
        }
    }
}
