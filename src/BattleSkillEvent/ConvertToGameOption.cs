namespace BattleSkillEvent
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.Events;
    using UnityEngine.Rendering;
#if UNITY_EDITOR
#endif
    using UnityEngine.SceneManagement;
    using UnityEngine.Serialization;
    using UnityEngine.UI;
    using Sirenix.OdinInspector;
    
    /// <summary>
    /// 转接模组功能
    /// </summary>
    [LabelText("转接模组功能")]
    [HelpLink("https://help.example/skill-options#A4HvD")]
    public class ConvertToGameOption : BattleSkillBaseOption
    {
        /// <summary>
        /// 模组标识
        /// </summary>
        [LabelText("模组标识")]
        [ValueDropdown("@MODHelper.Modules")]
        public string ModuleKey;
        
        [Button("刷新多语言")]
        public void Transfer()
        {
            MOD_RuntimeBatchTool.SearchOptionAndBatch<ConvertToGameOption>(this, (r) =>
            {
                var data = r as LocalizationKeyData;

                if (data == null)
                    return;

                data.SheetKey = ModuleKey;
            });
        }

        /// <summary>
        /// 效果列表
        /// </summary>
        [LabelText("效果列表")]
        public List<GamePlayEvent.BaseOption> Opts = new List<GamePlayEvent.BaseOption>();
        
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (data.Self != null && data.Self.Model != null && data.Self.Model.MapModel != null)
            {
                await BattleHelper.TriggerOpts(this.Opts, (MOD_Entity_BaseUnit)data.Self.Model.MapModel);
            }
            else if (BattleHelper.IsInBattle && BattleHelper.FightContent.Hero != null)
            {
                await BattleHelper.TriggerOpts(this.Opts, (MOD_Entity_BaseUnit)BattleHelper.FightContent.Hero.Model.MapModel);
            }
            else
            {
                await BattleHelper.TriggerOpts(this.Opts, (MOD_Entity_BaseUnit)BattleHelper.SceneHeroInfo.Model.MapModel);
            }
        }
    }
}
