/*
 * For each of the behaviour data's own Targets, picks one random bag item, removes it from the
 * target, adds it to the caster and fires the target's BeStealed buffs with that item. Each
 * attempt is logged whether or not an item was found. Afterwards, if the caster is the scene hero
 * and the fight has no search-body record yet, a concept trait fires once for the fight.
 */
using MOD;
using Sirenix.OdinInspector;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("偷取物品")]
    [HelpLink("https://help.example/cgigk7/depersonal/iit00h7p2pf38qdh#mwKUO")]
    public class StealOption : BattleSkillBaseOption
    {
        [HideInInspector]
        public int Id;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (data.Targets == null)
            {
                return;
            }
            for (int i = 0; i < data.Targets.Count; i++)
            {
                // A target with no bag items is still logged, with haveItem false and an empty
                // item name.
                var haveItem = false;
                LocalizationKeyData itemName = new LocalizationKeyData();
                var target = data.Targets[i];
                if (target.Data != null && target.Data.BagItems != null && target.Data.BagItems.Count > 0)
                {
                    var index = BattleHelper.RandomRange(0, target.Data.BagItems.Count);
                    var item = target.Data.BagItems[index];
                    // The item is removed from the target before it is added to the caster, so it
                    // is never in both bags after this step.
                    await item.RemoveItem(target);
                    await data.Self.Data.AddItem(item);
                    itemName = item.Config.ItemName;
                    haveItem = true;
                    BuffTranferItemData buffData = new BuffTranferItemData();
                    buffData.Items.Add(item);
                    await target.TriggerBuffs(EBuffTriggerType.BeStealed, buffData);
                }
                if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                {
                    var logData = new BattleSkillEffectLogData() { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.Steal };
                    BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(logData, data.Self, target, haveItem, itemName);
                }
            }
            var need = false;
            if (BattleHelper.IsInBattle)
            {
                // Only in battle, and only for the scene hero, the first time in this fight.
                need = data.Self != null && data.Self == BattleHelper.SceneHeroInfo && !BattleHelper.FightContent.HaveBattleRecord(Game.BattleFightContent.SEARCH_BODY_TRAIT_TRIGGER_RECORD_KEY);
            }
            if (need)
            {
                // Without CreateInfo neither the trigger nor the record happens, so the check
                // repeats on the next steal.
                if(BattleHelper.FightContent.CreateInfo != null)
                {
                    await TraitHelper.TriggerConceptTrait(data.Self, EConceptTraitTrigger.SearchBodyInBattle, 0, 0, BattleHelper.FightContent.CreateInfo.IsRoleRelationTrigger);
                    BattleHelper.FightContent.AddBattleRecord(Game.BattleFightContent.SEARCH_BODY_TRAIT_TRIGGER_RECORD_KEY, 1, 1f);
                }
            }
        }
    }
}
