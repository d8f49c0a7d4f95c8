/*
 * Plays an animation on either the initiator or every target, choosing between an
 * animator-controller clip and a sprite frame animation. When IsSelf is true the targets are
 * ignored, and when it is false self is ignored. SpriteAnimFirst makes the two clip kinds
 * alternatives; without it, both are started whenever they are named.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MOD
{
    [Sirenix.OdinInspector.LabelText("播放角色动画")]
    public class PlayRoleAnimationData : EffectShowBaseData
    {
        /// <summary>
        /// 为发起者
        /// </summary>
        [Sirenix.OdinInspector.LabelText("为发起者")]
        public bool IsSelf = false;
        [Sirenix.OdinInspector.LabelText("动画控制器动画"), Sirenix.OdinInspector.ValueDropdown("@ConfigureFactory.Instance.RoleAnimtorList")]
        public string AnimtorName;
        [Sirenix.OdinInspector.LabelText("序列帧动画"), Sirenix.OdinInspector.ValueDropdown("@ConfigureFactory.Instance.RoleAnimList")]
        public string SpriteAnimName;
        [Sirenix.OdinInspector.LabelText("序列帧动画优先")]
        public bool SpriteAnimFirst;
        [Sirenix.OdinInspector.LabelText("序列帧动画播放完毕后播放默认动画")] 
        public bool BackToDefault = true;
        [Sirenix.OdinInspector.LabelText("动画开始时间"),Sirenix.OdinInspector.ShowIf("@!string.IsNullOrEmpty(AnimtorName)")]
        public float StartTime;
        /// <summary>
        /// Nothing here is awaited, so every call starts synchronously, and because the method is
        /// async void the caller cannot observe completion.
        /// </summary>
        public override async void Play(Game.BattleRole self, List<Game.BattleRole> targets)
        {
            //是否播放动画给自己
            if (IsSelf) 
            {
                // A null initiator or a role without a model does nothing, and this branch never
                // falls through to the targets.
                if (self !=null && self.Model != null)
                {
                    if (SpriteAnimFirst)
                    {
                        // The animator clip is only a fallback: with SpriteAnimName set but not
                        // found by the model and AnimtorName "x", clip x plays from StartTime;
                        // with both names empty, nothing plays.
                        if (!string.IsNullOrEmpty(SpriteAnimName) && self.Model.CheckSpriteAnimExist(SpriteAnimName))
                        {
                            self.Model.PlaySpriteAnim(SpriteAnimName,BackToDefault);
                        }
                        else if(!string.IsNullOrEmpty(AnimtorName))
                        {
                            self.Model.PlayModelAnim(AnimtorName, StartTime);
                        }
                    }
                    else
                    {
                        // Without priority there is no existence check: the animator clip is
                        // requested first, then the sprite clip with BackToDefault, so a role may
                        // receive both.
                        if (!string.IsNullOrEmpty(AnimtorName))
                        {
                            self.Model.PlayModelAnim(AnimtorName, StartTime);
                        }
                        if (!string.IsNullOrEmpty(SpriteAnimName))
                        {
                            self.Model.PlaySpriteAnim(SpriteAnimName,BackToDefault);
                        }
                    }
                }
            }
            else if (targets != null)
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    var target = targets[i];
                    // Null entries and roles without a model are skipped, and the loop goes on to
                    // the rest.
                    if (target != null && target.Model != null)
                    {
                        if (SpriteAnimFirst)
                        {
                            if (!string.IsNullOrEmpty(SpriteAnimName) && target.Model.CheckSpriteAnimExist(SpriteAnimName))
                            {
                                target.Model.PlaySpriteAnim(SpriteAnimName, BackToDefault);
                            }
                            else if(!string.IsNullOrEmpty(AnimtorName))
                            {
                                target.Model.PlayModelAnim(AnimtorName,StartTime);
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(AnimtorName))
                            {
                                target.Model.PlayModelAnim(AnimtorName,StartTime);
                            }
                            if (!string.IsNullOrEmpty(SpriteAnimName))
                            {
                                target.Model.PlaySpriteAnim(SpriteAnimName,BackToDefault);
                            }
                        }
                    }
                }
            }
        }
    }
}
