/*
 * Makes a role that can still act roll one die against POW each time the buff fires. The dice
 * result is filled in and then animated on the battle panel. On a result at or above Success, the
 * role's current action is cleared and its model plays the fear animation. Roles that cannot act
 * are skipped.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("莱恩残存的理性效果")]
    public class Buff_LionCheckMindBuff:BaseBuffOption
    {
        [HideInInspector]
        public int Id;
        /// <summary>
        /// 主要行为方法（持续性增益效果）
        /// </summary>
        /// <param name="buff">所属Buff数据</param>
        /// <param name="target">作用目标</param>
        /// <param name="paramArgs">可变参数</param>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (target != null && target.IsUnableAct==false)
            {
                DiceResultData dice = new DiceResultData();
                dice.Role = target;
                dice.RollCount = 1;
                dice.CheckNameKey = BattleHelper.GetLocalizationKeyData(EHeroAttribute.POW);
                dice.CheckValue = BattleHelper.GetDiceCheckValue(target, EExploreSkill.None, EHeroAttribute.POW, ERoleExtraAttribute.None, EExploreSkill.None);
                dice.CheckType = EDiceValueType.Attr;
                dice.CheckId = 4;
                await BattleHelper.UpdateDiceResultData(new List<DiceResultData>(){dice});
                await PrefabSingleton<UIBattlePanel>.Instance.PlayDiceAnim(dice);
                // Results are compared by level, so any outcome ranked at or above Success cancels
                // the action, not only Success itself.
                if (BattleHelper.GetLevel(dice.Result) >= BattleHelper.GetLevel(EDiceResult.Success))
                {
                    await target.CurrentBehaviourData.Clear();
                    await target.Model.PlayFear();
                }
            }
        }
    }
}
