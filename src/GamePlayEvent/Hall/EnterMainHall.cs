/*
 * Moves the map hero to the room of a target node when leaving the person room view. The target is
 * resolved from Target_Node against the triggering element. The person room panel is closed even
 * when no node is found.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayEvent.Hall
{
    /// <summary>
    /// 进入大厅
    /// </summary>
    [LabelText("进入大厅")]
    public class EnterMainHall:BaseOption
    {
        [LabelText("去往房间Key")]
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
        public string RoomKey;
        
        [LabelText("目标节点")]
        public TargetData Target_Node = new();

        public override async Task Enter(MOD_Entity_BaseUnit element, bool isBlock = false)
        {
            MOD_Entity_Node user_node = null;
            if (Target_Node != null)
            {
               MOD_Entity_BaseUnit entity_BaseUnit= Target_Node.GetTarget(element);
               user_node = entity_BaseUnit == null ? null : entity_BaseUnit.Node;
            }

            PrefabSingleton<UIPersonRoomPanel>.Instance.Close();
            if (user_node == null)
                return;
            // The hero is placed at the node's world position inside that node's room.
            await BattleHelper.MapHero.EnterRoom(user_node.Room, user_node.transform.position, true);
        }
    }
}
