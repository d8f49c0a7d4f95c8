/*
 * Gates a list of child options on a buff id. Active runs Effects through TraitHelper.OnTrigger
 * only when the second event parameter, turned into text and parsed as an int, equals BuffId.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD.TraitEvent
{
    /// <summary>
    /// 仅在触发buff期间生效
    /// </summary>
    [LabelText("检查触发buff")]
    public class BuffTriggerCheckOption:BaseTraitOption
    {
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public int BuffId;
        [LabelText("检查通过效果")]
        public List<BaseTraitOption> Effects = new List<BaseTraitOption>();

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            // With fewer than two parameters, or a second parameter that does not parse as an
            // integer, the effects are skipped without any error.
            if(param.Length>=2)
            {
                if(int.TryParse( param[1].ToString(),out int id))
                {
                    if(BuffId==id)
                    {
                        if(Effects!=null)
                        {
                            await TraitHelper.OnTrigger(this.Effects, role, trait, param);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deactivation is forwarded to every child effect whether or not the buff check ever
        /// passed.
        /// </summary>
        public override async Task UnActive(RoleData role, MOD_Dynamic_Trait trait)
        {
            if(Effects!=null&&Effects.Count>0)
            {
                for(int i=0;i< Effects.Count;i++)
                {
                    await Effects[i].UnActive(role, trait);
                }
            }
        }
    }
}
