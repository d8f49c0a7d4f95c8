namespace BattleSkillEvent
{
    using System;
    using System.Threading.Tasks;
    using Game;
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
    /// 搜身效果
    /// </summary>
    [LabelText("搜身效果")]
    [HelpLink("https://help.example/skill-options#JkcRw")]
    public class SearchBodyOption : BattleSkillBaseOption
    {
        [HideInInspector]
        public int Id;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (data == null)
                return;
            
            if (data.Targets != null && data.Targets.Count == 1)
            {
                var target = data.Targets[0];
                var items = target.GetCurrentAllItem();
                bool ignoreBlood = false;

                if (BattleHelper.IsInBattle)
                {
                    ignoreBlood = data.Self != null && data.Self == BattleHelper.SceneHeroInfo &&
                                  !BattleHelper.FightContent.HaveBattleRecord(BattleFightContent.SEARCH_BODY_TRAIT_TRIGGER_RECORD_KEY);
                }
                await PrefabSingleton<UIItemStoragePanel>.Instance.Open((MOD_Entity_BaseUnit)target.Model.MapModel, items, false, false, ignoreBlood);
            }
        }
    }
}
