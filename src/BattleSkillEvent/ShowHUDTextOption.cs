/*
 * Shows a localized info line on the HUD of each target's model. The text comes from the fixed
 * LocData, or one entry is picked at random from RandomPool. Each display is either awaited in
 * turn or started without waiting.
 */
using GamePlayEvent.TimeLine;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("显示HUD信息栏")]
    [HelpLink("https://help.example/cgigk7/depersonal/iit00h7p2pf38qdh#XCwvO")]
    public class ShowHUDTextOption : BattleSkillBaseOption
    {
        [LabelText("使用随机池")]
        public bool UseRandomPool;

        [LabelText("目标类型")]
        public ETargetType TargetType;

        [LabelText("多语言配置")]
        [ShowIf("@UseRandomPool == false")]
        public LocalizationBattleSkillKeyData LocData = new LocalizationBattleSkillKeyData();

        [LabelText("随机池")]
        [ShowIf("@UseRandomPool == true")]
        public List<LocalizationBattleSkillKeyData> RandomPool = new List<LocalizationBattleSkillKeyData>();

        [LabelText("不等待")]
        public bool IsUnBlock;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            var targets = GetTargets(data, TargetType, param);
            LocalizationBattleSkillKeyData locData = null;
            if (UseRandomPool)
            {
                // An empty pool leaves locData null, and nothing is shown.
                if (RandomPool.Count > 0)
                {
                    // The entry is chosen once per run, so every target shows the same text.
                    var index = BattleHelper.RandomRange(0, RandomPool.Count);
                    locData = RandomPool[index];
                }
            }
            else
            {
                if (LocData != null)
                {
                    locData = LocData;
                }
            }
            if (locData != null)
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    // Blocking mode shows targets one after another. IsUnBlock starts every
                    // display and returns without waiting for any.
                    if (!IsUnBlock)
                    {
                        await targets[i].Model.Hud.ShowMagicInfo(locData);
                    }
                    else
                    {
                        targets[i].Model.Hud.ShowMagicInfo(locData);
                    }
                }
            }
        }
    }
}
