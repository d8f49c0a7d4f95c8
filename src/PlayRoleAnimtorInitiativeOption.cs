/*
 * Plays the animation named AnimName on the acting role's model with a 0 argument, without
 * awaiting it.
 */
using System.Threading.Tasks;
using Game;
using GamePlayEvent;
using UnityEngine;
using UnityEngine.Playables;
using Sirenix.OdinInspector;

[LabelText("播放角色通用动画")]
public class PlayRoleAnimtorInitiativeOption : BaseInitiativeSkillOption
{
    /// <summary>
    /// Run plays the animation on the role it is given, not on a role chosen through this field.
    /// </summary>
    [LabelText("目标人物")]
    public TargetData Target_Role = new TargetData
    {
        ShowType = TargetData.EShowType.Npc,
    };

    [LabelText("动画名字"), ValueDropdown("@ConfigureFactory.Instance.RoleAnimtorList")]
    public string AnimName;


    public override async Task Run(Game.BattleRole role)
    {
        if (role == null)
        {
            return;
        }

        role.Model.PlayModelAnim(AnimName, 0f);
    }
}
