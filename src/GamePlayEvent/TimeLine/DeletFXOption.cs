/*
 * Timeline option that removes effects from one target role. It resolves the role from
 * Target_Role, then either clears every effect on it or removes effects by prefab key and by
 * custom name.
 */
using System.Threading.Tasks;
using GamePlayEvent.TimeLine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace GamePlayEvent.TimeLine
{
    [HelpLink("https://docs.example/option-guide#SB3uB")]
    [LabelText("角色删除特效")]
    public class DeletFXOption : BaseOption
    {
        [LabelText("清理所有")]public bool IsClear;
        
        /// <summary>
        /// Hidden by a ShowIf that is always false, and Run never reads it.
        /// </summary>
        [ShowIf("@false")]public GameObject Fx;

        [LabelText("特效")]
        [ShowIf("@IsClear==false")]
        public PrefabResoureReference FxReference = new PrefabResoureReference()
            { ReferenceType = EPrefabReferenceType.Effect };
        
        [LabelText("自定义特效名称")]
        [ShowIf("@IsClear==false")]
        [ValueDropdown("@MODHelper.AllExtraAnim")]
        public string EffectName;


        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };

        #region ActionZone

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role role = null;
            if (Target_Role != null)
            {
                role = Target_Role.GetTargetRole(element);
            }

            if (role == null)
            {
                return;
            }

            // Clearing returns at once, so FxReference and EffectName are ignored whenever IsClear
            // is set.
            if (IsClear)
            {
                role.ClearFxElement();
                return;
            }

            // The prefab key and the custom name are checked independently, so when both are set
            // two removals run, one for each key.
            if (FxReference != null && !string.IsNullOrEmpty(FxReference.Key))
            {
                role.RemoveFxElement(FxReference.Key);
            }

            if (!string.IsNullOrEmpty(EffectName))
            {
                role.RemoveFxElement(EffectName);
            }
        }

        #endregion
    }
}
