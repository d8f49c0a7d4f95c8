/*
 * Event options that fire effects on other map units. One runs a tag effect stored on an NPC or
 * node by key, one opens the door-opening operation panel for a door entity, and one makes a unit
 * the hero's current trigger element. Each Run resolves its target through a TargetData from the
 * triggering element and does nothing when the target resolves to null.
 */
using System.Threading.Tasks;
using GamePlayTag;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayEvent.Event
{
    [LabelText("触发标签效果")]
    [HelpLink("https://wiki.example/gameplay/options#J3FCi")]
    public class ActiveTagRunOption: BaseOption
    {

        [LabelText("标识")]
        public string Key;

        [LabelText("不阻塞线程")]
        public bool IsUnblockThread = false;
        /// <summary>
        /// Uses the NPC's tag config first, then the node's if the unit is not an NPC. It logs an
        /// error and stops when neither provides tags.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_BaseUnit target = element;
            if (Target_Role != null)
            {
                target = Target_Role.GetTarget(element);
            }
            if(target==null)
                return;
            TagsConfig tag = null;
            if (target.Npc != null)
            {
                tag = target.Npc.GetNpcUnitData().EventData.Tags;
            }
            else if (target.Node != null)
            {
                var config = target.Node.GetNodeData().EventData;
                if(config!=null)
                    tag = target.Node.GetNodeData().EventData.Tags;
            }

            if (tag == null)
            {
                Debug.LogError(target.name+"的Tag为空");
                return;
            }
            // Without await, Run returns while the tag effect keeps running, so later options in
            // the chain do not wait for it.
            if (IsUnblockThread)
            { 
                tag.ActiveTagRun(target, Key);
            }
            else
            {
                await tag.ActiveTagRun(target, Key);
            }
        }

        public TargetData Target_Role = new TargetData();
    }

    [LabelText("触发门交互")]
    [HelpLink("https://wiki.example/gameplay/options#P3nzn")]
    public class ActiveDoorRunOption: BaseOption
    {
        /// <summary>
        /// Only a target that is a MOD_Entity_Door is handled. The panel is opened with the
        /// original triggering element, not the door.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_BaseUnit target = element;
            if (Target != null)
            {
                target = Target.GetTarget(element);
            }
            if (target == null)
                return;
            var npcRobot = target as MOD_Entity_Door;
            if (npcRobot != null)
            {
                var opt= npcRobot.OpenDoorOpt();
                await OptionOperationPresenter.Instance.OpenOptionOperationPanel(element,opt);
            }
        }
        public TargetData Target = new TargetData() { ShowType = TargetData.EShowType.Node };
    }

    [LabelText("设置当前触发的节点")]
    [HelpLink("https://wiki.example/gameplay/options#w6GnU")]
    public class SwitchActiveElement : BaseOption
    {
        /// <summary>
        /// A null target leaves the hero's current trigger element unchanged.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            var target= Target_Node.GetTarget(element);
            if (target != null)
            {
                BattleHelper.MapHero.CurrentTriggerElement = target;
            }
        }
        public TargetData Target_Node = new TargetData();
    }
}
