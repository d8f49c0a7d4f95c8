/*
 * Adds the NPC to the player's team through a TeamOption keyed by its RoleKey, then hides the
 * triggering unit; offered only while the override record is Active and the NPC can act.
 */
using System.Threading.Tasks;

public class TeamRelation : BaseRelation
{
    public override void Install(MOD_Entity_Npc role)
    {
        RelationId = 5;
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


        if (Role.BattleRole.IsUnableAct)
        {
            return false;
        }

        return true;
    }

    public override async Task Trigger(MOD_Entity_BaseUnit unit)
    {
        var npcData = Role.GetNpcUnitData();

        await new GamePlayEvent.TeamOption()
                      {
                          IsAdd = true,
                          NpcKeys = { npcData.RoleKey },
                      }
                     .Enter(unit, true);

        // The unit is hidden only after the team option has finished entering.
        await unit.SetActive(false);
    }
}
