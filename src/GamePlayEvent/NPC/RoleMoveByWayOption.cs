/*
 * Editor-configured event option that walks a chosen NPC along a named way path and then triggers
 * follow-up options. Run resolves the target role from Target_Role and returns if none is found.
 * It then either awaits MoveWay or starts it without waiting, depending on IsUnBlock. MoveWay
 * temporarily changes the role's plot-move flag, path finder enable state and max speed. It awaits
 * the path move, restores those values, and finally runs the options built from ConfigOpts.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ES3Types;
using Sirenix.OdinInspector;

namespace GamePlayEvent.NPC
{
    [LabelText("角色按照路径移动")]
    [HelpLink("https://docs.example/manual#owjEn")]
    public class RoleMoveByWayOption:BaseOption
    {
        [LabelText("目标人物")]
        public TargetData Target_Role = new TargetData()
        {
            ShowType =  TargetData.EShowType.Npc
        };
        
        
        [LabelText("路径")]
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.WayList")]
        public string WayKey;
        
        
        [LabelText("允许时间流逝")] 
        public bool IsTimePass;
        
         [LabelText("设置移动速度")] 
         public bool IsSetSpeed;
        
         [LabelText("移动速度")] 
         [ShowIf("@IsSetSpeed==true")]
         public float MoveSpeed=1;
        
         [LabelText("发现目标也继续巡逻")] 
         public bool IsTargetNoBreak;
        
         [LabelText("阻塞线程")] 
         public bool IsUnBlock;
    
         
        /// <summary>
        /// Runtime view of ConfigOpts. The getter refreshes the non-serialized cache from
        /// ConfigOpts on every read, and the setter folds assigned functions back into ConfigOpts,
        /// so ConfigOpts remains the stored data.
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

        [LabelText("结束后触发效果")] 
        public List<BaseOption> ConfigOpts = new List<BaseOption>();
        
        
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role npc = null;
            if (Target_Role != null)
            {
                npc = Target_Role.GetTargetRole(element);
            }

            if (npc == null)
            {
                return;
            }

            // With IsUnBlock set, the task is not awaited, so Run completes while the role is
            // still moving and the follow-up options fire later.
            if (IsUnBlock)
            {
                MoveWay(npc,element);
            }
            else
            {
                await MoveWay(npc,element);
            }
            
        }


        public async Task MoveWay(MOD_Entity_Role role, MOD_Entity_BaseUnit element)
        {
            if (IsTimePass)
            {
                role.Role.CurrentRecordData.IsPlotMove = true;
            }

            if (Target_Role.IsHero)
            {
                role.PathFind.enabled = true;
            }
            // The current speed is captured before any override so it can be put back after the
            // move; when IsSetSpeed is false the speed is never touched.
            float tempSpeed = role.PathFind.maxSpeed;
            if (IsSetSpeed)
            {
                // Example: a MoveShowSpeed of 2 with a MoveSpeed of 1.5 gives a max speed of 3 for
                // the duration of this move.
                role.PathFind.maxSpeed = BattleConfig.Instance.MoveShowSpeed * MoveSpeed;
            }

            await role.MoveWayPath(WayKey,false,IsTargetNoBreak);

            // Pathfinding is switched off again only for hero targets, matching the enable before
            // the move.
            if (Target_Role.IsHero)
            {
                role.PathFind.enabled =false;
            }

            if (IsSetSpeed)
            {
                role.PathFind.maxSpeed = tempSpeed;
            }

            if (IsTimePass)
            {
                role.CurrentRecordData.IsPlotMove = false;
            }
            
            
            // Follow-up options run only after the move and the restores have completed.
            if (Opts != null)
            {
              await BattleHelper.TriggerOpts(Opts, element);
            }
        }
        
    }
}
