/*
 * Adds the trait TraitId to the role's Role through TraitHelper.AddTrait, passing the role's
 * IsHero flag for both boolean arguments; nothing happens when the role or its Role is null.
 */
using Game;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD.TraitEvent
{
    [LabelText("添加特质")]
    public class AddTraitOption : BaseTraitOption
    {
        [ValueDropdown("@MODHelper.EditorTraitIdList")]
        [LabelText("特质id")]
        public int TraitId;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if(role!=null&&role.Role!=null)
            {
                bool isHero = role.Role.IsHero;
                await TraitHelper.AddTrait(role.Role, TraitId, isHero,isHero);
            }
        }
    }
}
