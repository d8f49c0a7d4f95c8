/*
 * Timeline steps that act on a target unit or its child nodes: fading an NPC in or out, toggling a
 * child node, swapping a child node's sprite and playing a child node's animator state. Each Run
 * resolves the unit from its TargetData against the acting unit and falls back to the acting unit
 * when nothing resolves. Child nodes are addressed by an index, either passed to the unit's own
 * methods or used to read role.Data.Trans_Nodes.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using DG.Tweening;
using Pathfinding;
using UnityEngine.Playables;
using GamePlayEvent.TimeLine;
namespace GamePlayEvent.TimeLine
{
    /// <summary>
    /// 角色淡入淡出
    /// </summary>
    [LabelText("角色淡入淡出特效")]
    [HelpLink("https://help.example/timeline-options#XZshF")]
    public class ActiveNpcAndFadeOption : BaseOption
    {
        /// <summary>
        /// The unit to show or hide; when it has an Npc the change is animated, otherwise it is
        /// switched directly.
        /// </summary>
        public TargetData Target_Node = new TargetData() { ShowType = TargetData.EShowType.Npc };
        [LabelText("是否淡入")]
        public bool IsActive;
        /// <summary>
        /// When false, the fade starts without being awaited, so Run returns while the NPC is still
        /// fading.
        /// </summary>
        [LabelText("阻塞线程")]
        public bool IsBlock;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_BaseUnit targetRole = null;
            if (Target_Node != null)
            {
                targetRole = Target_Node.GetTarget(element);
            }
            if (targetRole != null)
            {
                // Only units with an Npc get the fade animation; for other units SetActive is
                // awaited directly.
                var npc = targetRole.Npc;
                if (npc != null)
                {
                    if (IsBlock)
                    {
                        await ActiveFadeNpc(npc);
                    }
                    else
                    {
                        ActiveFadeNpc(npc);
                    }
                }
                else
                {
                    await targetRole.SetActive(IsActive);
                }
            }
            else
            {
                // With no resolved target, the acting unit itself is shown or hidden, without a
                // fade.
                await element.SetActive(IsActive);
            }
        }
        /// <summary>
        /// Order matters in both branches: fading in activates the NPC before FadeIn plays so the
        /// animation can be seen, and fading out plays FadeOut and waits before deactivating,
        /// because hiding first would cut the animation off. The fixed waits keep the task open
        /// after each animation starts.
        /// </summary>
        public async Task ActiveFadeNpc(MOD_Entity_Npc  targetRole)
        {
            if (IsActive)
            {
                await targetRole.SetActive(true);
                targetRole.Model.PlayModelAnim("FadeIn", 0);
                await new UnityEngine.WaitForSeconds(1.25f);
            }
            else
            {
                targetRole.Model.PlayModelAnim("FadeOut", 0);
                await new UnityEngine.WaitForSeconds(1.317f);
                await targetRole.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 子物体开关
    /// </summary>
    [LabelText("子物体开关")]
    [HelpLink("https://help.example/timeline-options#WBYAp")]
    public class ActiveUnitNodeOption : BaseOption
    {
        /// <summary>
        /// The unit whose child node is switched; it falls back to the acting unit.
        /// </summary>
        public TargetData Target_Node = new TargetData();
        /// <summary>
        /// The index is passed straight to ActiveUnitNode on the resolved unit.
        /// </summary>
        [LabelText("子物体索引")]
        public int Index;
        [LabelText("激活")]
        public bool Active;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_BaseUnit targetRole = null;
            if (Target_Node != null)
            {
                targetRole = Target_Node.GetTarget(element);
            }
            if (targetRole != null)
            {
                await targetRole.ActiveUnitNode(Index, Active);
            }
            else
            {
                await element.ActiveUnitNode(Index, Active);
            }
        }
    }

    /// <summary>
    /// 子物体修改图片
    /// </summary>
    [LabelText("子物体修改图片")]
    [HelpLink("https://help.example/timeline-options#BTkOj")]
    public class SetUnitNodeSpriteOption : BaseOption
    {
        public TargetData Target_Node = new TargetData();
        [ShowIf("@false")]
        [ResourcePath(typeof(Sprite))]
        public string SpritePath;
        [LabelText("贴图")]
        public TextureResourceReference SpriteReference = new TextureResourceReference();
        [LabelText("子物体索引")]
        public int Index;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_BaseUnit targetRole = null;
            if (Target_Node != null)
            {
                targetRole = Target_Node.GetTarget(element);
            }
            else
            {
                targetRole = element;
            }
            if (targetRole == null)
            {
                targetRole = element;
            }
            // The sprite is loaded from SpritePath, which is hidden in the inspector; when that
            // gives none, the texture picked in SpriteReference is loaded.
            var spr = GameHelper.LoadRes<Sprite>(SpritePath);
            if (spr == null)
            {
                // The load is awaited before SetUnitSprite so that it can finish first; the
                // callback stores the loaded sprite in spr.
                await ResourceLibraryHelper.GetResLoad(SpriteReference, (Sprite o) => spr = o);
            }
            // The sprite is applied to the child node at Index, whichever source it came from.
            targetRole.SetUnitSprite(Index, spr);
        }
    }


    /// <summary>
    /// 子物体动画
    /// </summary>
    [LabelText("子物体动画")]
    [HelpLink("https://help.example/timeline-options#Ghcvo")]
    public class PlayUnitNodeAnimatorOption : BaseOption
    {
        public TargetData Target_Node = new TargetData();
        [LabelText("子物体索引")]
        public int Index;
        [LabelText("动画")]
        public string AnimName;
        
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_BaseUnit role = null;
            if (Target_Node != null)
            {
                role = Target_Node.GetTarget(element);
            }
            else
            {
                role = element;
            }
            if (role == null)
            {
                role = element;
            }
            Animator anim = null;
            // Index -1, or a unit with no child nodes, selects the Animator on the unit's own
            // transform; otherwise the Animator on Trans_Nodes[Index] is used.
            if (Index==-1||role.Data.Trans_Nodes.Count == 0)
            {
                anim = role.Data.transform.GetComponent<Animator>();
                
            }
            else
            {
                anim = role.Data.Trans_Nodes[Index].GetComponent<Animator>();
            }
            if (anim != null)
            {
                // Plays AnimName on layer 0 from normalized time 0, which restarts the state even
                // if it is already playing; a missing Animator means nothing is played.
                anim.Play(AnimName,0,0);
            }
        }
    }
}
