/*
 * Event option that sends a chosen NPC into one of the listed rooms, then runs follow-up options
 * and can hide the model. Run resolves the role, exits if none is found, and awaits ActionTrigger
 * unless IsUnBlock is set. ActionTrigger enables pathfinding around the move only when no specific
 * NPC key is set, and applies the move state if one is chosen. It then awaits MoveNextRoom and
 * triggers the options built from ConfigOpts before the optional deactivation.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ES3Types;
using Sirenix.OdinInspector;

namespace GamePlayEvent.NPC
{
    [LabelText("角色去往房间")]
    [HelpLink("https://docs.example/manual#rdn0N")]
    public class RoleMoveToRoomOption : BaseOption
    {
        public TargetData Target_Role = new TargetData()
        {
            ShowType =  TargetData.EShowType.Npc
        };
        
        
        [LabelText("房间列表")]
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
        public List<string> MoveRooms = new List<string>();
        
        [LabelText("角色移动状态")]
        public ERoleMoveType MoveType;
        
        [LabelText("随机进入")]
        public bool IsRandomMoveRoom;
        [LabelText("不阻塞线程")]
        public bool IsUnBlock;

        [LabelText("结束后关闭模型")] 
        public bool IsReachClose;


        /// <summary>
        /// The getter rebuilds the cached function list from ConfigOpts on every read, and the
        /// setter merges assigned values back into ConfigOpts.
        /// </summary>
        [ObsoleteRead]
        public List<IOptionFunction> Opts
        {
            get
            {
                GameHelper.BaseOptionToList(ref _cachOpts,ConfigOpts);
                return _cachOpts;
            }
            set
            {
                ConfigOpts = GameHelper.BaseOptionAddList(ConfigOpts, value);
            }
            
        }
        [ES3NonSerializable] [NonSerialized]
        private List<IOptionFunction> _cachOpts = new List<IOptionFunction>();
        
        [LabelText("效果列表")] 
        public List<BaseOption> ConfigOpts = new List<BaseOption>();
        
        
        
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role targetNpc = null;
            if (Target_Role != null)
            {
                targetNpc = Target_Role.GetTargetRole(element);
            }

            if (targetNpc == null)
            {
                return;
            }

            // With IsUnBlock set, the task is not awaited, so Run returns while the role is still
            // on its way.
            if (IsUnBlock)
            {
                ActionTrigger(element,targetNpc);
            }
            else
            {
                await ActionTrigger(element,targetNpc);
            }
        }


        public async Task ActionTrigger(MOD_Entity_BaseUnit element,MOD_Entity_Role role)
        {
            // This enable is paired with the disable at the end, both keyed on the same
            // empty-TargetNpcKey test, so pathfinding is only toggled for targets chosen without
            // an NPC key.
            if (string.IsNullOrEmpty(Target_Role.TargetNpcKey))
            {
                role.PathFind.enabled = true;
            }
           
            // The value None leaves the role's current move state as it is.
            if (MoveType!= ERoleMoveType.None)
            {
                role.SetMoveStateData(MoveType);
            }

            // IsRandomMoveRoom is passed through to MoveNextRoom together with the whole room
            // list.
            await role.MoveNextRoom(MoveRooms, IsRandomMoveRoom, false);

            if (Opts != null)
            {
                await BattleHelper.TriggerOpts(Opts, element);
            }

            // Deactivation happens after the follow-up options have been awaited, so it is the
            // last change made to the role before pathfinding is switched back off.
            if (IsReachClose)
            {
                await role.SetActive(false);
            }

            if (string.IsNullOrEmpty(Target_Role.TargetNpcKey))
            {
                role.PathFind.enabled = false;
            }
           

        }
        

    }
}
