/*
 * Makes a target role play a performance status, or cancel its current one, and can first walk the
 * role to the status's performance node. It then applies an optional hide setting and starts
 * follow-up functions. Run awaits UsePerformance, except when IsUnBlock is set, in which case it
 * starts UsePerformance without awaiting it. UsePerformance resolves Target_Role to a role,
 * returns quietly if there is none, and switches the role's TriggerAuthority to OnlyMove for the
 * duration of the walk.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using System.Xml.Serialization;
using MOD;

namespace GamePlayEvent
{
    [LabelText("人物使用表演节点")]
    [HelpLink("https://docs.example/event-options#nwH7u")]
    public class RoleUsePerformanceStatus:BaseOption
    {
        public TargetData Target_Role=new TargetData()
        {
            ShowType = TargetData.EShowType.Npc
        };
        
        /// <summary>
        /// When false, the role's current status is cancelled, and StatusKey, IsForce and the move
        /// settings are ignored.
        /// </summary>
        [LabelText("是否使用")] 
        public bool IsUse=true;
        
        [LabelText("表演状态索引")]
        [ShowIf("@IsUse",true)]
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.PerformaceStatusList")]
        public string StatusKey;
        
        [LabelText("不阻塞线程")]
        public bool IsUnBlock;
        
        [LabelText("强制使用")]
        [ShowIf("@IsUse==true")]
        public bool IsForce;
        
        [LabelText("移动到目标")]
        public bool IsMove;
        
        /// <summary>
        /// None leaves the role's current move state in place.
        /// </summary>
        [LabelText("角色移动状态")]
        public ERoleMoveType MoveType;
        
        /// <summary>
        /// None leaves visibility unchanged; Active passes true to SetHide, and any other value
        /// passes false.
        /// </summary>
        [LabelText("隐藏模型")]
        public ERecord HideModel;
        
        [ObsoleteRead]
        public List<IOptionFunction> Opts
        {
            get
            {
                GameHelper.BaseOptionToList(ref _cachOpts, ConfigOpts);
                return _cachOpts;
            }
            set
            {
                ConfigOpts=GameHelper.BaseOptionAddList(ConfigOpts,value);
            }
        }
        
        [ES3NonSerializable]
        private List<IOptionFunction> _cachOpts=new List<IOptionFunction>();
        
        [LabelText("效果列表-不阻塞线程")]
        public List<BaseOption> ConfigOpts = new List<BaseOption>();

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (IsUnBlock)
            {
                // This call is not awaited, so Run returns once UsePerformance reaches its first
                // incomplete await.
                UsePerformance(element);
            }
            else
            {
                await UsePerformance(element);
            }
        }

        public async Task UsePerformance(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role role = null;
            if (Target_Role != null)
            {
                var target = Target_Role.GetTarget(element);
                if (target != null)
                {
                    role = target.Role;
                }
            }
            if (role == null)
            {
                return;
            }
            if (IsUse)
            {
                if (IsMove)
                {
                    // When no node is found for StatusKey, the walk is skipped, but the status is
                    // still applied below.
                    var node = BattleHelper.GetPerformanceNode(this.StatusKey);
                    if (node != null)
                    {
                        // Path finding is enabled only for hero targets, and only for the length
                        // of the walk.
                        if (Target_Role.IsHero)
                        {
                            role.PathFind.enabled = true;
                        }
                        // An inactive role is activated before it is moved.
                        if (!role.CurrentRecordData.Loaction.IsActive)
                        {
                            await role.SetActive(true);
                        }
                        // The role holds OnlyMove authority while walking and is set to
                        // MoveTrigger once it arrives.
                        role.TriggerAuthority = ETriggerAuthority.OnlyMove;
                        if (MoveType != ERoleMoveType.None)
                        {
                            role.SetMoveStateData(this.MoveType);
                        }
                        await role.MoveTarget(node.transform,true,true);
                        role.TriggerAuthority = ETriggerAuthority.MoveTrigger;
                        if (Target_Role.IsHero)
                        {
                            role.PathFind.enabled = false;
                        }
                    }
                }
                await role.UsePerformanceStatus(this.StatusKey, this.IsForce);
            }
            else
            {
                role.CancelPerformanceStatus();
            }
            if (this.HideModel!=ERecord.None)
            {
                role.SetHide(this.HideModel==ERecord.Active);
            }
            if (Opts!=null)
            {
                // This call is not awaited: the functions are started, and UsePerformance
                // completes without waiting for them.
                BattleHelper.TriggerOpts(Opts, element);
            }
        }
    }
}
