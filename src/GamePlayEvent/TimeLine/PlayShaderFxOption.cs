/*
 * Timeline option that plays a shader effect on a role. Run picks the role and optionally starts a
 * sprite animation. CreateFxToNpc then spawns the effect at a role point, activates its
 * BaseShaderComponent on the role's model for Duartion seconds and deactivates it. IsUnBlock
 * decides whether Run waits for that window.
 */
using System;
using System.Threading.Tasks;
using Cinemachine;
using GamePlayEvent.TimeLine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace GamePlayEvent.TimeLine
{
    [HelpLink("https://docs.example/option-guide#LwJYk")]
    [LabelText("角色播放着色器特效")]
    public class PlayShaderFxOption : BaseOption
    {
        [LabelText("持续时间")] public float Duartion;

        [LabelText("特效路径")]
        [ResourcePath(typeof(BaseShaderComponent))]
        public string FX;

        [LabelText("动画")]
        [ValueDropdown("@ConfigureFactory.Instance.RoleAnimList")]
        public string SpriteAnim;

        [LabelText("播放结束不回到默认动画")] public bool IsNoBackDefaultAnim;

        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };

        [LabelText("角色挂点")] public ERolePointType Type;

        [LabelText("不阻塞线程")]public bool IsUnBlock;

        #region ActionZone

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // The body runs when there is no target data, the target is the hero, the element
            // carries an Npc, or an NPC key is set; otherwise nothing happens.
            if (Target_Role == null || Target_Role.IsHero || element.Npc != null ||
                !string.IsNullOrEmpty(Target_Role.TargetNpcKey))
            {
                MOD_Entity_Role role = null;
                // Target data wins; only without it is the element's own Npc used as the role.
                if (Target_Role != null)
                {
                    role = Target_Role.GetTargetRole(element);
                }
                else if (element.Npc != null)
                {
                    role = element.Npc;
                }

                if (role == null)
                {
                    return;
                }

                if (!string.IsNullOrEmpty(SpriteAnim))
                {
                    role.Model.PlaySpriteAnim(SpriteAnim, !IsNoBackDefaultAnim);
                }

                // When IsUnBlock is set the task is not awaited, so Run returns while the shader
                // is still active.
                if (IsUnBlock)
                {
                    CreateFxToNpc(role);
                }
                else
                {
                    await CreateFxToNpc(role);
                }
            }
        }

        public async Task CreateFxToNpc(MOD_Entity_Role role)
        {
            // If nothing is spawned, or the spawn has no BaseShaderComponent, nothing is activated
            // and the task ends at once.
            var result = BattleHelper.CreateFxToRole(role.Model, FX, Type);
            if (result != null)
            {
                var shader = result.GetComponent<BaseShaderComponent>();
                if (shader != null)
                {
                    shader.Active(role.Model);
                    // Example: Duartion 3 keeps the shader active on role.Model for three seconds
                    // before UnActive is called.
                    await new WaitForSeconds(Duartion);
                    shader.UnActive(role.Model);
                }
            }
        }

        #endregion
    }
}
