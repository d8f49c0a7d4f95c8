/*
 * Lets a chosen party member cast magic at this NPC, offered whenever the override record is
 * Active.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GamePlayEvent.TimeLine;
using Sirenix.Utilities;

/// <summary>
/// 使用魔法
/// </summary>
public class UseMagicRelation : BaseRelation
{
    public override void Install(MOD_Entity_Npc role)
    {
        RelationId = 10;
        base.Install(role);
    }

    public override bool ActiveCheck()
    {
        var state = MOD.ERecord.None;
        if (OverrideRelation != null)
        {
            state = OverrideRelation.State;
        }

        if (state != MOD.ERecord.Active)
        {
            return false;
        }

        return true;
    }

    public override async Task Trigger(MOD_Entity_BaseUnit unit)
    {
        Game.BattleRole selectRole = BattleHelper.SceneHeroInfo;

        // The hero is the default checker; after the choose prompt, the role picked in the
        // multiple-dice panel is used only when the hero has at least one teammate.
        await BattleHelper.ChooseCheckRole("选择检定角色");

        if (BattleHelper.SceneHeroData.TeamMate.Count >= 1)
        {
            selectRole = PrefabSingleton<UIMultipleDicePanel>.Instance.ChooseRole;
        }


        // A missing role or one without magic skills sets the text-mode wait-list flags; the magic
        // panel still opens, with this NPC as its only target.
        if (selectRole == null || selectRole.Data.MagicSkills == null
                               || selectRole.Data.MagicSkills.Count == 0)
        {
            AvgPresenterHelper.IsClearWaitList = true;
            AvgPresenterHelper.EnterWaitList   = false;
        }

        await PrefabSingleton<UIMagicInfoPanel>.Instance
               .Open(selectRole, true, new List<Game.BattleRole>() { Role.BattleRole }, true, true);
    }
}
