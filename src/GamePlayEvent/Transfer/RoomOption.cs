/*
 * Room options built on two pieces of shared state: BattleHelper.MapContent, which looks up rooms
 * and doors by key, and BattleHelper.WorldContent.CurrentActiveRoom, which several options read,
 * close or replace. They toggle rooms, move the hero into and out of first-person rooms, and move
 * roles between rooms with optional load effects. They also switch a room's branch index before
 * firing its branch event.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayEvent.Transfer
{ 
    [HelpLink("https://docs.example/gameplay-options#O0YDk")]
    [Sirenix.OdinInspector.LabelText("房间开关")]

    public class SetRoomActiveOption : BaseOption
    {
        [Sirenix.OdinInspector.LabelText("房间标识")]
        [Sirenix.OdinInspector.ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
        public string RoomKey;


        [Sirenix.OdinInspector.LabelText("是否激活")]
        public bool IsActive;
        
        /// <summary>
        /// An empty RoomKey targets the current active room. Otherwise the room is looked up by
        /// key, and a key with no room does nothing.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (string.IsNullOrEmpty(RoomKey))
            {
                if (BattleHelper.WorldContent != null && BattleHelper.WorldContent.CurrentActiveRoom != null)
                {
                    BattleHelper.WorldContent.CurrentActiveRoom.SetActive(IsActive);
                }
            }
            else
            {
                MOD.BattleRoom room = BattleHelper.MapContent.GetRoom(RoomKey);
                if (room != null)
                {
                    room.SetActive(IsActive);
                }
            }
           
        }
    }

    [HelpLink("https://docs.example/gameplay-options#Q9V81")]
    [Sirenix.OdinInspector.LabelText("大厅_进入第一人称房间")]

    public class EnterPersonRoom : BaseOption
    {
        [Sirenix.OdinInspector.LabelText("房间标识")]
        public string RoomKey;
        [Sirenix.OdinInspector.LabelText("关闭切换效果")]
        public bool IsCloseSwitch;

        /// <summary>
        /// Order matters. The hero model is idled and the room's pre-enter step runs before the map
        /// hero is hidden. The previous room is left and closed before CurrentActiveRoom is
        /// replaced, and the new room is opened before its later-enter step. Re-entering the room
        /// that is already active skips the leave and close. IsCloseSwitch is inverted into the
        /// show-effect flag passed to both enter steps.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            BattleHelper.WorldContent.HeroModel.EnterState(EMapRoleState.Idle, true);
            var room = BattleHelper.MapContent.GetRoom(RoomKey);
            await room.RoomEntity.PreEnterRoom(BattleHelper.MapHero, IsCloseSwitch==false);

            await BattleHelper.MapHero.SetActive(false);


            if (BattleHelper.WorldContent.CurrentActiveRoom != null && BattleHelper.WorldContent.CurrentActiveRoom != room)
            {
                BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.TriggerLeaveRoomEvent();
                BattleHelper.WorldContent.CurrentActiveRoom.CloseRoom();
            }
            BattleHelper.WorldContent.CurrentActiveRoom = room;
            if (BattleHelper.IsInHall)
            {
                // In the hall, the triggering unit is recorded as the world's current trigger
                // node.
                HallWorld.Instance.HallInstance.World.CurrentTriggerNode = element;
            }
            room.OpenRoom();

            await room.RoomEntity.LaterEnterRoom(BattleHelper.MapHero, IsCloseSwitch == false);

        }
    }

    [HelpLink("https://docs.example/gameplay-options#ibqGp")]
    [Sirenix.OdinInspector.LabelText("大厅_离开第一人称房间")]

    public class LeavePersonRoom : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Leaving is handled entirely by the person-room panel.
            await PrefabSingleton<UIPersonRoomPanel>.Instance.LeaveRoom(false);
        }
    }

    [HelpLink("https://docs.example/gameplay-options#XV8ia")]
    [Sirenix.OdinInspector.LabelText("角色进入房间")]

    public class EnterRoomOption : BaseOption
    {
        [Sirenix.OdinInspector.LabelText("移动角色")]
        public TargetData Target_Role = new TargetData()
        {
            ShowType = TargetData.EShowType.Npc
        };

        [Sirenix.OdinInspector.LabelText("房间标识")]
        [Sirenix.OdinInspector.ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
        public string RoomKey;

        [Sirenix.OdinInspector.LabelText("停留节点")]
        public TargetData Target_Node = new TargetData()
        {
            ShowType = TargetData.EShowType.Node
        };
        [Sirenix.OdinInspector.LabelText("方向")]
        public  ERoleDirCfg RoleDir;
        [Sirenix.OdinInspector.LabelText("关闭切换效果")]
        public bool IsNoShowLoad;

        /// <summary>
        /// The destination is chosen in priority order. A resolved node moves the role into the
        /// node's room at the node's position. Otherwise RoomKey first looks for a door from the
        /// triggering unit's recorded room to that room, and only without such a door enters the
        /// room directly at the role's current position. A missing role or room leaves the role
        /// where it is.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Node node = null;


            if (Target_Node != null)
            {
                var entity = Target_Node.GetTarget(element);
                node = entity != null ? entity.Node : null;
            }

            MOD_Entity_Role roleEntity = null;
            if (Target_Role != null)
            {
                roleEntity = Target_Role.GetTargetRole(element);
            }
            // Load effects are suppressed when IsNoShowLoad is set or the screen tip panel is
            // already running. Example: with IsNoShowLoad false, the panel idle and a hero role,
            // isLoadHero is true; the same case with a non-hero role gives false.
            bool isLoadScribe = IsNoShowLoad || PrefabSingleton<UIScreenTipPanel>.Instance.IsRun;
            if (node != null)
            {
                if (roleEntity != null)
                {
                    bool isLoadHero = (roleEntity.Hero != null && !isLoadScribe);
                    await roleEntity.EnterRoom(node.Room, node.transform.position, isLoadHero); 
                }
            
            }
            else if (!string.IsNullOrEmpty(RoomKey))
            {
                MOD_Entity_Door door = BattleHelper.MapContent.GetDoor(element.CurrentRecordData.Loaction.RoomKey, RoomKey);
                if (door != null)
                {
                    if (roleEntity != null)
                    { 
                        // The door path passes the show flag without the hero test used on the
                        // other two paths.
                        await door.EnterRoom(roleEntity, !isLoadScribe);
                    }
                }
                else
                {
                    MOD.BattleRoom room  = BattleHelper.MapContent.GetRoom(RoomKey);
                    if (room != null)
                    {
                        if (roleEntity != null)
                        {
                            bool isLoadHero = (roleEntity.Hero != null && !isLoadScribe);
                            await roleEntity.EnterRoom(room, roleEntity.transform.position, isLoadHero);
                        }
                    }
                }
            }
            
            // Direction is applied after any move, and even when no room was entered; None keeps
            // the current direction.
            if ( Target_Role!=null && roleEntity != null && RoleDir!= ERoleDirCfg.None)
            {
                switch (RoleDir)
                {
                    case ERoleDirCfg.Left:
                        roleEntity.FreshDir(ERoleDir.Left);
                        break;
                    case ERoleDirCfg.Right:
                        roleEntity.FreshDir(ERoleDir.Right);
                        break;
                    case ERoleDirCfg.Fixed:
                        roleEntity.FreshDir(ERoleDir.Fixed);
                        break;
                    default:
                        break;
                }
            }
            
        }
    }

    [HelpLink("https://docs.example/gameplay-options#XBASD")]
    [Sirenix.OdinInspector.LabelText("角色离开房间")]
    public class LeaveCurrentActiveRoomOption :BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // The leave event fires before the room closes; CurrentActiveRoom still refers to the
            // closed room afterwards.
            BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.TriggerLeaveRoomEvent();
            BattleHelper.WorldContent.CurrentActiveRoom.CloseRoom();
        }
    }

    [HelpLink("https://docs.example/gameplay-options#eDDmG")]
    [Sirenix.OdinInspector.LabelText("房间重新激活")]
    public class BackCurrentActiveRoomOption : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            BattleHelper.WorldContent.CurrentActiveRoom.BackRoom();
        }
    }


    [HelpLink("https://docs.example/gameplay-options#OXowJ")]
    [Sirenix.OdinInspector.LabelText("房间切换分支")]
    public class SwitchRoomIndexOption : BaseOption
    {
        [Sirenix.OdinInspector.LabelText("主人公所在房间")]
        public bool UseHeroRoom;
        [ShowIf("@UseHeroRoom==false")]
        [Sirenix.OdinInspector.LabelText("房间标识")]
        [Sirenix.OdinInspector.ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
        public string RoomKey;
        [Sirenix.OdinInspector.LabelText("分支索引")]
        public int Index;
        [Sirenix.OdinInspector.LabelText("关闭进入房间事件触发")]
        public bool CloseOpenRoomTrigger;

        /// <summary>
        /// A RoomKey that names an existing room wins even when UseHeroRoom is set; an unknown key
        /// falls back to the hero's room or the unit's room. The branch is switched before its
        /// event is triggered, and CloseOpenRoomTrigger is passed on to that trigger.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (string.IsNullOrEmpty(RoomKey) == false)
            {
                var room = BattleHelper.MapContent.GetRoom(RoomKey);
                if (room!=null)
                {
                    await room.SwitchBranch(Index);
                    await room.TriggerBranchEvent(CloseOpenRoomTrigger);
                    return;
                }
            }
            if (UseHeroRoom)
            {
                await BattleHelper.MapHero.Room.SwitchBranch(Index);
                await BattleHelper.MapHero.Room.TriggerBranchEvent(CloseOpenRoomTrigger);
            }
            else
            {
                await element.Room.SwitchBranch(Index);
                await element.Room.TriggerBranchEvent(CloseOpenRoomTrigger);

            }
        }
    }
}
