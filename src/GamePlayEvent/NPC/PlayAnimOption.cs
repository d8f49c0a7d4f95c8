/*
 * Plays a named sprite-frame animation on a role, optionally without blocking the event. Run picks
 * the role from Target_Role, or from the triggering unit when Target_Role is null, and calls
 * PlayAnim either awaited or unawaited depending on IsUnBlock. PlayAnim plays the clip, waits the
 * length that PlaySpriteAnim returns, and then goes back to idle if IsEndToDefault is set. Asking
 * for the model's default animation name just plays idle.
 */
using System;
using System.Threading.Tasks;
using DG.Tweening;
using Newtonsoft.Json;
using Pathfinding;
using UnityEngine;
using HeathenEngineering.SteamworksIntegration;
using LitJson;
using UnityEngine.UI;
using Sirenix.OdinInspector;

namespace GamePlayEvent.NPC
{
    [LabelText("角色播放序列帧动画")]
    [HelpLink("https://wiki.example/options#PgQYa")]
    public class PlayAnimOption:BaseOption
    {
        [LabelText("结束到默认动画")]
        public bool IsEndToDefault = false;
        [LabelText("目标人物")]
        public TargetData Target_Role = new TargetData()
        {
            ShowType = TargetData.EShowType.Npc
        };
        [LabelText("动画名字")]
        [ValueDropdown("@ConfigureFactory.Instance.RoleAnimList")]
        public string SpriteAnimName;
        [LabelText("动画速度")]
        public float AnimSpeed = 1;

        [LabelText("不阻塞线程")]
        public bool IsUnBlock;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role roleMode = null;
            if (Target_Role != null)
            {
                roleMode = Target_Role.GetTarget(element)?.Role;
            }
            else
            {
                roleMode = element.Role;
            }

            if (roleMode==null)
            {
                return;
            }
            // With IsUnBlock the task is started but not awaited, so the next option runs while
            // the animation is still playing.
            if (IsUnBlock)
            {
                PlayAnim(roleMode);
            }
            else
            {
                await PlayAnim(roleMode);
            }
            
        }

        public async Task PlayAnim(MOD_Entity_Role model)
        {
            if (SpriteAnimName != model.Model.SpriteAnim.DefaultName)
            {
                await new WaitForSeconds(model.Model.PlaySpriteAnim(SpriteAnimName, AnimSpeed));
                if (IsEndToDefault)
                {
                    model.Model.PlayIdle(false);
                }
            }
            else
            {
                model.Model.PlayIdle(false);
            }
        }
    }
}
