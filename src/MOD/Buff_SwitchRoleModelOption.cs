/*
 * Switches the map model of every role chosen by TargetType and TargetAddData to the model named
 * RoleModelName, using the hidden ModelReference preset to the RoleModel reference type. After
 * each switch it refreshes that role's HUD skill and order display when a battle panel exists.
 * Runs only in battle.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("切换角色模型")]
    public class Buff_SwitchRoleModelOption : BaseBuffOption
    {
        [LabelText("目标模型名称")]
        [ValueDropdown("@MODHelper.EditorRoleModelNames")]
        public string RoleModelName;

        [LabelText("模型资源配置")]
        [UnityEngine.HideInInspector]
        public PrefabResoureReference ModelReference = new PrefabResoureReference()
        {
            ReferenceType = EPrefabReferenceType.RoleModel
        };

        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;

        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (BattleHelper.IsInBattle == false)
            {
                return;
            }
            
            var targets = GetTargets(buff, target, TargetType, TargetAddData);

            for (int i = 0; i < targets.Count; i++)
            {
                MOD_Entity_Role model = null;
                var role = targets[i];

                // A role without a model or map model passes null to SwitchRoleModel; the HUD
                // refresh is still attempted for it.
                if (role.Model != null && role.Model.MapModel != null)
                {
                    model = role.Model.MapModel;
                }
                
                await BattleHelper.SwitchRoleModel(model,ModelReference,RoleModelName);

                if (PrefabSingleton<UIBattlePanel>.HasInstance)
                {
                    await PrefabSingleton<UIBattlePanel>.Instance.UpdateRoleHUDSkillAndOrderShow(role, false);
                }
            }
        }
    }
}
