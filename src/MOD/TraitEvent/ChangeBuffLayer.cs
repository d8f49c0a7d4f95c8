/*
 * Changes the layer count of the role's buff BuffId by the value LayerCount yields at activation
 * time; if the role has no such buff, nothing changes.
 */
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD.TraitEvent
{
    [LabelText("修改buff层数")]
    public class ChangeBuffLayer: BaseTraitOption
    {
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public int BuffId;
        [LabelText("层数变化配置")]
        public MODValue LayerCount=new MODValue();
        
        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if(role!=null&&role.Role!=null)
            {
                BuffData buff = BuffHelper.GetBuff(role.Role, BuffId);
                if(buff!=null)
                {
                    // GetValue is called on every activation rather than cached on the option.
                    await buff.ChangeLayer(role.Role, LayerCount.GetValue());
                }
            }
        }
    }
}
