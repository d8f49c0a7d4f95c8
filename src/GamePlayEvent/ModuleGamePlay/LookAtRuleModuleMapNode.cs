/*
 * Pans the rule-module map view to a named node, runs follow-up options while that node is
 * centred, and can pan back to the currently selected node afterwards. Nothing happens unless map
 * content exists, the module is a rule module, RoomKey is set and the map mesh has a node element
 * for that key. Automatic centring on node elements is switched off for the whole sequence and
 * switched back on at the end.
 */
using System;
using System.Collections.Generic;

namespace GamePlayEvent.ModuleGamePlay
{
    using System.Threading.Tasks;
    using Sirenix.OdinInspector;
    using UnityEngine;

    [LabelText("规则模组-摄像机移动")]
    [HelpLink("https://wiki.example/docs/rule-module-camera#LdFva")]
    public class LookAtRuleModuleMapNode : BaseOption
    {
        
        #region 公共字段
        
        [LabelText("地图节点名")]
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
        public string RoomKey;
        
        [LabelText("结束后返回当前节点")]
        public bool BackToCurSelect;
        
        /// <summary>
        /// old
        /// </summary>
        [ES3NonSerializable]
        private List<IOptionFunction> _cachOpts = new();
        
        [ObsoleteRead]
        public List<IOptionFunction> Opts
        {
            get
            {
                GameHelper.BaseOptionToList(ref _cachOpts, ConfigOpts);
                return _cachOpts;
            }

            set
            {
                ConfigOpts = GameHelper.BaseOptionAddList(ConfigOpts, value);
            }
        }

        /// <summary>
        /// 选项列表
        /// </summary>
        [LabelText("效果列表")]
        public List<BaseOption> ConfigOpts = new();

        #endregion
        
        
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (BattleHelper.MapContent == null)
                return;

            if (!BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
                return;

            if (string.IsNullOrEmpty(RoomKey))
                return;

            var target = PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.GetNodeElement(RoomKey);
            if (target != null)
            {
                // Re-enabled at the end of this block only after the options and the optional
                // return pan have finished; when the target is missing, this setting is never
                // touched.
                PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.EnableNodeElementAutoCenterState(false);
                await PrefabSingleton<UIAvgPanel>.Instance.ShowPanel(EAvgPanelShowType.MeshMap);
                target.CenterOnElement();
                // A 0.3 second pause follows each centring call, before options run and before
                // auto-centring returns.
                await new UnityEngine.WaitForSeconds(0.3f);

                if (Opts != null&&Opts.Count>0)
                    await BattleHelper.TriggerOpts(Opts, element);

                // Skipped when nothing is selected, which leaves the view on the target.
                if (BackToCurSelect && PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.CurSelectElement != null)
                {
                    PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.CurSelectElement.CenterOnElement();
                    await new UnityEngine.WaitForSeconds(0.3f);
                }

                PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.EnableNodeElementAutoCenterState(true);
            }
        }
    }
}
