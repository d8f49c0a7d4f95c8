/*
 * Buff option that shows or hides the skill-button area at the bottom of the battle panel by
 * setting Trans_SelectAction active or inactive.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("显示（隐藏）战斗界面下方的技能按钮")]
    public class Buff_ActiveBottomSkillButtonsOption : BaseBuffOption
    {
        [LabelText("显示界面")]
        public bool Active;

        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            // Outside battle, or while the battle panel is closed, the call changes nothing.
            if (BattleHelper.IsInBattle && PrefabSingleton<UIBattlePanel>.Instance.IsOpen)
            {
                PrefabSingleton<UIBattlePanel>.Instance.Trans_SelectAction.gameObject.SetActive(Active);
            }
        }
    }
}
