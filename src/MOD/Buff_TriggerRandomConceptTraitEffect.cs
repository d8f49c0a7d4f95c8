/*
 * Trait-specific buff option that runs the creation event of a random concept trait on the target.
 * OnAction takes every concept trait from the trait factory and leaves out the trait passed in
 * paramArgs[0]. It then draws one, installs a new trait instance on the target's data, and
 * triggers the event with SpecificTrigger. Finally it records a show entry linking the buff id to
 * the trait id.
 */
using System.Linq;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("触发随机信念效果(非通用效果)")]
    public class Buff_TriggerRandomConceptTraitEffect : BaseBuffOption
    {
        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            // An exceptId of 0 means no exclusion. It is set only when paramArgs[0] is a
            // MOD_Dynamic_Trait.
            int exceptId = 0;
            if (paramArgs != null)
            {
                MOD_Dynamic_Trait currentTrait = null;
                if (paramArgs[0] is MOD_Dynamic_Trait)
                {
                    currentTrait = paramArgs[0] as MOD_Dynamic_Trait;
                }

                if (currentTrait != null)
                {
                    exceptId = currentTrait.Id;
                }
            }

            var conceptList = Singleton<ResManager>.Instance.TraitFactory.Traits.Where(o => o.Type == ETraitType.Concept)
                .ToList();
            // The exclusion is applied before the draw, so the current trait cannot trigger
            // itself.
            if (exceptId > 0)
            {
                var exc = conceptList.Find(o => o.Id == exceptId);
                if (exc != null)
                {
                    conceptList.Remove(exc);
                }
            }
            if (conceptList.Count > 0)
            {
                var index = BattleHelper.RandomRange(0, conceptList.Count);
                var randomTraitData = conceptList[index];
                // A drawn concept trait without a CreateEvent produces nothing, and the draw is
                // not repeated.
                if (randomTraitData.CreateEvent != null)
                {
                    var randomTrait = new MOD_Dynamic_Trait();
                    await randomTrait.Install(target.Data, randomTraitData, false);
                    await randomTraitData.CreateEvent.Trigger(EGameEvent_GamePlay.SpecificTrigger, target.Data,
                        randomTrait);
                    target.AdditionalTraitTriggerShowDatas.Add(new SpecialTraitTriggerShowData()
                    {
                        EffectType = SpecialTraitTriggerShowData.ESpecialEffectType.Buff,
                        BuffId = buff.Id,
                        TraitId = randomTraitData.Id
                    });
                }
            }
        }
    }
}
