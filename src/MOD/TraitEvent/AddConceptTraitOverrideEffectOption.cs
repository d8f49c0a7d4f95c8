/*
 * Lets a trait replace the effect of concept traits on a role. Activation stores OverrideData with
 * its Priority in the role's OverrideConceptTraitEffect, keyed by the trait's SourceKey, and
 * deactivation removes the record under that same key.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using System.Threading.Tasks;

namespace MOD.TraitEvent
{
    [LabelText("覆写信念特质触发效果")]
    public class AddConceptTraitOverrideEffectOption : BaseTraitOption
    {
        [LabelText("覆写效果")]
        public TraitEventData OverrideData = new TraitEventData();
        [LabelText("触发优先级")]
        public int Priority;
        
        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if(role!=null&&trait!=null)
            {
                // The container is created when missing in both Active and UnActive, so AddRecord
                // and RemoveRecord are never called on a null field.
                if(role.OverrideConceptTraitEffect==null)
                {
                    role.OverrideConceptTraitEffect = new OverrideConceptTraitEffectData();
                }
                role.OverrideConceptTraitEffect.AddRecord(trait.SourceKey,OverrideData,Priority);
            }
        }

        public override async Task UnActive(RoleData role, MOD_Dynamic_Trait trait)
        {
            if (role != null && trait != null)
            {
                if (role.OverrideConceptTraitEffect == null)
                {
                    role.OverrideConceptTraitEffect = new OverrideConceptTraitEffectData();
                }
                role.OverrideConceptTraitEffect.RemoveRecord(trait.SourceKey);
            }
        }
    }
}
