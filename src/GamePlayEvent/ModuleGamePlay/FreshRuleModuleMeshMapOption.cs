/*
 * Redraws the rule module map view: Run acts only when a map content exists and reports a rule
 * module, and then awaits FreshMap on the avg panel's mesh if that mesh is present; otherwise it
 * does nothing.
 */
using System.Threading.Tasks;
using GamePlayEvent;
using MOD;
using Sirenix.OdinInspector;
using System;

namespace GamePlayEvent.ModuleGamePlay
{
    /// <summary>
    /// 规则模组刷新地图界面
    /// </summary>
    [HelpLink("https://docs.example/option-guide#OlCYS")]
    [LabelText("规则模组刷新地图界面")]
    public class FreshRuleModuleMeshMapOption : BaseOption
    {
        public async override Task Run(MOD_Entity_BaseUnit element)
        {
            if (BattleHelper.MapContent != null && BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
            {
                if (PrefabSingleton<UIAvgPanel>.Instance.AvgMesh != null)
                {
                    await PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.FreshMap();
                }
            }
        }
    }
}
