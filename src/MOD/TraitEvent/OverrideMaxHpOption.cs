/*
 * Overrides a role's maximum HP while the trait is active. The fixed max is stored on role.Hp
 * under the trait's SourceKey and removed by that key on deactivation, and each change is
 * announced through an AttrChange game event.
 */
using Game;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD.TraitEvent
{
    [LabelText("覆写血量上限值")]
    public class OverrideMaxHpOption : BaseTraitOption
    {
        [LabelText("血量上限")]
        public int MaxHp;
        
        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if(role!=null&&trait!=null)
            {
                role.Hp.AssignMaxFixed(trait.SourceKey, this.MaxHp);
                // The event carries the role, empty ChangeAttrData and ChangeInfoData, and a tag
                // string, which is "IsChange" here and "IsRemove" on deactivation.
                await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.AttrChange, new object[]
                {
                    role.Role,
                    new ChangeAttrData(),
                    "IsChange",
                    new ChangeInfoData(), 
                    false
                });
            }
        }

        public override async Task UnActive(RoleData role, MOD_Dynamic_Trait trait)
        {
            if (role != null && trait != null)
            {
                role.Hp.RemoveMaxFixed(trait.SourceKey);
                await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.AttrChange, new object[]
                {
                    role.Role,
                    new ChangeAttrData(),
                    "IsRemove",
                    new ChangeInfoData(),
                    false
                });
            }
        }
    }
}
