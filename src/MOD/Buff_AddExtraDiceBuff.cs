/*
 * Lowers the extra-dice count of a skill check when that check matches a configured skill, hero
 * attribute or extra attribute. While the dice panel is closed and a fight is running, OnAction
 * edits the RollDice of the target's current behaviour or defence data. While the panel is open,
 * it edits the panel's per-role extra-dice record for the target instead. Both paths use the same
 * any-of-three match and reduce the count by the magnitude of Value.
 */
using Game;
using System.Threading.Tasks;
using UnityEngine;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("技能检定时改变额外骰")]
    public class Buff_AddExtraDiceBuff : BaseBuffOption
    {
        /// <summary>
        /// Only the magnitude is used, so 2 and -2 both remove two from the count.
        /// </summary>
        [LabelText("惩罚骰个数")]
        public int Value;
        [LabelText("技能")]
        public GamePlayEvent.EExploreSkill CheckSkill;
        [LabelText("属性")]
        public EHeroAttribute Attr;
        [LabelText("额外属性")]
        public ERoleExtraAttribute ExtraAttr;
        /// <summary>
        /// Nothing changes if the panel is closed and there is no fight content, or if the panel is
        /// open and no record is found for the target.
        /// </summary>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (!PrefabSingleton<UIDicePanel>.Instance.IsOpen)
            {
                if (BattleHelper.FightContent != null)
                {
                    bool equal = false;
                    // A non-zero extra count on the current behaviour's roll selects that roll;
                    // when it is zero, the defence roll is examined instead.
                    if (target.CurrentBehaviourData.RollDice.ExtraCount != 0)
                    {
                        // A criterion left at None is ignored, and matching any one enabled
                        // criterion is enough; with all three at None nothing changes.
                        if (CheckSkill != GamePlayEvent.EExploreSkill.None && target.CurrentBehaviourData.RollDice.OriginSkill == CheckSkill)
                        {
                            equal = true;
                        }
                        if (Attr != EHeroAttribute.None && target.CurrentBehaviourData.RollDice.OriginAttr == Attr)
                        {
                            equal = true;
                        }
                        if (ExtraAttr != ERoleExtraAttribute.None && target.CurrentBehaviourData.RollDice.OriginExtraAttr == ExtraAttr)
                        {
                            equal = true;
                        }
                        if (equal)
                        {
                            // Example: ExtraCount 1 and Value 2 give 1 + -2 = -1.
                            target.CurrentBehaviourData.RollDice.ExtraCount += -Mathf.Abs(Value);
                        }
                    }
                    else
                    {
                        if (CheckSkill != GamePlayEvent.EExploreSkill.None && target.CurrentDefenceData.RollDice.OriginSkill == CheckSkill)
                        {
                            equal = true;
                        }
                        if (Attr != EHeroAttribute.None && target.CurrentDefenceData.RollDice.OriginAttr == Attr)
                        {
                            equal = true;
                        }
                        if (ExtraAttr != ERoleExtraAttribute.None && target.CurrentDefenceData.RollDice.OriginExtraAttr == ExtraAttr)
                        {
                            equal = true;
                        }
                        if (equal)
                        {
                            target.CurrentDefenceData.RollDice.ExtraCount += -Mathf.Abs(Value);
                        }
                    }
                }
            }
            else
            {
                RoleExDiceRecordData record = null;
                // A non-hero role's record is found by the RoleKey of its map NPC's unit data, and
                // none is looked up if the model, map model or NPC is missing or the key is empty;
                // heroes use the first hero-flagged record.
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
                if (record != null)
                {
                    bool equal = false;
                    // Same any-of-three rule as above, checked against the fields stored on the
                    // record rather than the live roll.
                    if (CheckSkill != GamePlayEvent.EExploreSkill.None && record.CheckSkill == CheckSkill)
                    {
                        equal = true;
                    }
                    if (Attr != EHeroAttribute.None && record.Attr == Attr)
                    {
                        equal = true;
                    }
                    if (ExtraAttr != ERoleExtraAttribute.None && record.ExtraAttr == ExtraAttr)
                    {
                        equal = true;
                    }
                    if (equal)
                    {
                        record.ExDiceCount += -Mathf.Abs(Value);
                    }
                }
            }
        }
    }
}
