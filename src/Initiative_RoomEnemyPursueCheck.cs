/*
 * Passes when any NPC in the room of the role's map model is in the Alert state.
 */
using Game;

using UnityEngine;
using Sirenix.OdinInspector;

[LabelText("追逐检测")]
public class Initiative_RoomEnemyPursueCheck : BaseInitiativeSkillCheck
{
    [HideInInspector]
    public int Id;

    public override bool IsReach(Game.BattleRole role)
    {
        // The role must have a model and a map model; only a null room is handled here and gives
        // false.
        var room = role.Model.MapModel.Room;
        if (room != null)
        {
            for (int i = 0; i < room.Npcs.Count; i++)
            {
                if (room.Npcs[i].CurrentState == MOD_Entity_Role.EState.Alert)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
