/*
 * Shows a localized text line in the AVG panel, but only while the current map runs a rule module.
 * When the entry is set as a title, the panel first clears to an empty scene so the line opens a
 * new page. The key and its string arguments are passed unchanged to the presenter helper.
 */
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MOD
{
    /// <summary>
    /// 规则模组添加提示
    /// </summary>
    [LabelText("规则模组添加提示")]
    public class Buff_AddRuleModuleLogOption:BaseBuffOption
    {
        /// <summary>
        /// 提示多语言key 
        /// </summary>
        [LabelText("提示多语言key")]
        public string GlobalLocKey;

        /// <summary>
        /// 字符串参数列表
        /// </summary>
        [LabelText("参数")]
        public List<string> Args = new List<string>();  


        /// <summary>
        /// 是否为标题
        /// </summary>
        [LabelText("是否为标题")]
        public bool IsTitle;

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            // Outside a rule module, or with no map content, the option does nothing at all.
            if(BattleHelper.MapContent != null && BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
            {
               // The text is shown only after the scene clear has finished.
               if(IsTitle)
                await PrefabSingleton<UIAvgPanel>.Instance.AvgText.ShowEmptyScene();
                await AvgPresenterHelper.ShowRuleModuleOtherEffectToTextMode(GlobalLocKey,Args);
            }
        }
    }
}
