/*
 * Describes which unit an event acts on: the hero, the triggering element, a node by key or an NPC
 * by key. The inspector conditions show only one choice at a time, and ShowType hides the node or
 * NPC field for configs limited to one kind. GetTarget settles any overlap by fixed priority:
 * hero, then trigger element, then node key, then NPC key. A failed key lookup is logged and
 * yields null, and GetTargetRole passes that null through instead of reading a role.
 */
using GamePlayEvent;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayEvent
{
    [LabelText("目标对象")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class TargetData : MOD_ES3Data
    {
        public enum EShowType
        {
            None,
            /// <summary>
            /// Node hides the hero and NPC fields, Npc hides the node field, and None shows all of
            /// them.
            /// </summary>
            [LabelText("节点")] Node,
            [LabelText("角色")] Npc
        }

        [LabelText("主人公")]
        [ShowIf("@ShowType!=EShowType.Node&&!IsUseTriggerElement&&string.IsNullOrEmpty(TargetNodeKey)&&string.IsNullOrEmpty(TargetNpcKey)")]
        public bool IsHero = false;
        [LabelText("自身")]
        [ShowIf("@!IsHero&&string.IsNullOrEmpty(TargetNodeKey)&&string.IsNullOrEmpty(TargetNpcKey)")]
        public bool IsUseTriggerElement = false;
        [LabelText("目标节点")]
        [ShowIf("@ShowType!=EShowType.Npc&&!IsHero&&!IsUseTriggerElement&&string.IsNullOrEmpty(TargetNpcKey)")]
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.NodeList")]
        public string TargetNodeKey;
        [LabelText("目标角色")]
        [ShowIf("@ShowType!=EShowType.Node&&!IsHero&&!IsUseTriggerElement&&string.IsNullOrEmpty(TargetNodeKey)")]
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.NpcList")]
        public string TargetNpcKey;
        /// <summary>
        /// Hidden in the inspector; it is set in code, as BattleObserverConfigData sets it to Npc.
        /// </summary>
        [ShowIf("@false")]
        public TargetData.EShowType ShowType = TargetData.EShowType.None;

        public MOD_Entity_BaseUnit GetTarget(MOD_Entity_BaseUnit triggerElement)
        {
            if (IsHero)
            {
                return BattleHelper.MapHero;
            }
            else if (IsUseTriggerElement)
            {
                // Returns the trigger element as given, so a null trigger element gives a null
                // target here.
                return triggerElement;
            }
            else
            {
                MOD_Entity_BaseUnit targetElement = null;
                // The node key is checked before the NPC key, so if both are set only the node is
                // looked up.
                if (!string.IsNullOrEmpty(TargetNodeKey))
                {
                    targetElement = BattleHelper.GetTarNode(TargetNodeKey);
                    if (targetElement==null)
                    {
                        if (triggerElement==null)
                        {
                            // The log names the trigger element's GameObject when there is one, so
                            // the failing config can be found.
                            Debug.LogError("triggerElement为空，未找到目标节点:" + TargetNodeKey);
                        }
                        else
                        {
                            Debug.LogError(triggerElement.gameObject.name + "未找到目标节点:" + TargetNodeKey);
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(TargetNpcKey))
                {
                    targetElement = BattleHelper.GetTarNpcModel(TargetNpcKey);
                    if (targetElement == null)
                    {
                        if (triggerElement == null)
                        {
                            Debug.LogError("triggerElement为空，未找到目标角色:" + TargetNpcKey);
                        }
                        else
                        {
                            Debug.LogError(triggerElement.gameObject.name + "未找到目标角色:" + TargetNpcKey);
                        }
                    }
                }
                // Null when neither key is set or the lookup failed.
                return targetElement;
            }
        }

        /// <summary>
        /// Resolves the target with GetTarget and returns its Role, or null when no target was
        /// found.
        /// </summary>
        public MOD_Entity_Role GetTargetRole(MOD_Entity_BaseUnit triggerElement)
        {
            var target = GetTarget(triggerElement);
            if (target!=null)
            {
                return target.Role;
            }
            return null;
        }
    }
}
