/*
 * Two options that hand work to other presenters. ShowContentOption plays its configured
 * BranchContent only when Data.Check passes for the triggering unit. ActiveTargetSelectOption
 * opens the interaction option panel either on the triggering unit or on a resolved target.
 */
using Cysharp.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using System.Threading.Tasks;

namespace GamePlayEvent
{
    [LabelText("显示事件信息界面")]
    [HelpLink("https://docs.example/mod-guide#ejIJQ")]
    public class ShowContentOption : BaseOption
    {
        public BranchContent Data = new BranchContent();

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // If the check fails, the content is skipped without any message.
            if(Data.Check(element))
            {
                await BattleHelper.Action(Data, element);
            }
           

        }
    }
    /// <summary>
    /// 显示人物名称和交互框
    /// </summary>
    [LabelText("显示目标交互选项")]
    [HelpLink("https://docs.example/mod-guide#d6x7o")]
    public class ActiveTargetSelectOption : BaseOption
    {
        [ShowIf("@IsTriggerElement==false")]
        public TargetData Target_Role = new TargetData();

        [LabelText("触发的节点")]
        [ShowIf("@false")]
        public bool IsTriggerElement;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            

            // IsTriggerElement is hidden from the inspector. When it is true, Target_Role is
            // ignored and the triggering unit itself is used.
            if(IsTriggerElement)
            {
                await Singleton<OptionOperationPresenter>.Instance.OpenOptionOperationPanel(element, true);
            }
            else
            {
                var target = Target_Role.GetTarget(element);
                // If the target cannot be resolved, no panel opens.
                if (target != null)
                {
                    await Singleton<OptionOperationPresenter>.Instance.OpenOptionOperationPanel(target, true);
                }
            }
          
    
        }
    }
}
