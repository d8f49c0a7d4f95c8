/*
 * Shows a visual effect on the initiator, on each target, or once at a point computed from the
 * target group. The source is picked in a fixed order: a named frame-animation effect when frame
 * effects are on, else a prefab reference with a non-empty key, else the legacy path string. In
 * the initiator and per-target cases the role model plays the effect itself. The group case loads
 * or creates one instance, parents it under the battle room's scene tip root at the computed
 * centre, waits Duration seconds and recycles it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game;
using UnityEngine;
using UnityEngine.VFX;

namespace MOD
{
    [Sirenix.OdinInspector.LabelText("播放角色特效数据")]
    public class PlayRoleEffectData : EffectShowBaseData
    {
        /// <summary>
        /// 为发起者
        /// </summary>
        [Sirenix.OdinInspector.LabelText("为发起者")]
        public bool IsSelf = false;
        [Sirenix.OdinInspector.LabelText("使用帧动画特效")]
        public bool UseFrameEffect = false;
        [Sirenix.OdinInspector.LabelText("旧版特效(仅作查看用)")]
        public string FxPath;
        [Sirenix.OdinInspector.LabelText("新版特效")] [Sirenix.OdinInspector.ShowIf("@UseFrameEffect == false")]
        public PrefabResoureReference FxPathReference = new PrefabResoureReference() { ReferenceType = EPrefabReferenceType.Effect };
        [Sirenix.OdinInspector.LabelText("特效名称")] [Sirenix.OdinInspector.ShowIf("@UseFrameEffect == true")] [Sirenix.OdinInspector.ValueDropdown("@MODHelper.AllExtraAnim")]
        public string EffectName;
        [Sirenix.OdinInspector.LabelText("特效动画名称")] [Sirenix.OdinInspector.ShowIf("@UseFrameEffect == true")]
        public string EffectAnimName;
        /// <summary>
        /// Used both as the lifetime passed to the model's effect calls and as the number of
        /// seconds to wait before the group instance is recycled.
        /// </summary>
        [Sirenix.OdinInspector.LabelText("持续时间")]
        public float Duration;
        [Sirenix.OdinInspector.LabelText("多名目标中心点播放")] [Sirenix.OdinInspector.ShowIf("@IsSelf == false")]
        public bool PlayCenterPoint = false;
        [Sirenix.OdinInspector.LabelText("使用相同特效")] [Sirenix.OdinInspector.ShowIf("@IsSelf == false && PlayCenterPoint == true")]
        public bool UseSameFx = true;
        [Sirenix.OdinInspector.LabelText("多目标使用帧动画特效")] [Sirenix.OdinInspector.ShowIf("@IsSelf == false && UseSameFx == false")]
        public bool PointUseFrameEffect = false;
        [Sirenix.OdinInspector.LabelText("旧版多目标特效（仅作查看用）")]
        public string PlayCenterPointFxPath;
        [Sirenix.OdinInspector.LabelText("多目标特效")] [Sirenix.OdinInspector.ShowIf("@IsSelf == false && UseSameFx == false && PointUseFrameEffect == false")]
        public PrefabResoureReference PointFxPathReference = new PrefabResoureReference() { ReferenceType = EPrefabReferenceType.Effect };
        [Sirenix.OdinInspector.LabelText("多目标特效名称")] [Sirenix.OdinInspector.ShowIf("@IsSelf == false && UseSameFx == false && UseFrameEffect == true")] [Sirenix.OdinInspector.ValueDropdown("@MODHelper.AllExtraAnim")]
        public string PointEffectName;
        [Sirenix.OdinInspector.LabelText("动画名称")] [Sirenix.OdinInspector.ShowIf("@IsSelf == false && UseSameFx == false && UseFrameEffect == true")]
        public string PointEffectAnimName;
        /// <summary>
        /// Passed to model playback in the initiator and per-target cases; the group-centre case
        /// ignores it and uses the computed centre instead.
        /// </summary>
        [Sirenix.OdinInspector.LabelText("播放位置")] [Sirenix.OdinInspector.ShowIf("@PlayCenterPoint == false")]
        public ERolePointType PointType;
        /// <summary>
        /// Only read in the group-centre case, where it averages the computed point with the
        /// initiator's centre.
        /// </summary>
        [Sirenix.OdinInspector.LabelText("全场中央")] [Sirenix.OdinInspector.ShowIf("@PlayCenterPoint == true")]
        public bool IsGroupCenter;
        
        /// <summary>
        /// Because the method is async void, a caller cannot await the Duration wait; the awaits
        /// only put the steps inside this method in order.
        /// </summary>
        public override async void Play(BattleRole self, List<BattleRole> targets)
        {
            //是否播放特效给自己
            if (IsSelf) 
            {
                if (self != null && self.Model != null)
                {
                    if (UseFrameEffect)
                    {
                        // Awaited here, so the initiator branch goes no further until the model's
                        // task completes; the per-target loop below does not await its calls.
                        await self.Model.PlayFx(EffectName, EffectAnimName, Duration, PointType);
                    }
                    else if (FxPathReference != null && !string.IsNullOrEmpty(FxPathReference.Key))
                    {
                        await self.Model.PlayFx(FxPathReference, Duration, PointType);
                    }
                    else
                    {
                        await self.Model.PlayDisposableFx(FxPath, Duration, PointType);
                    }
                }
            }
            else if (targets != null)
            {
                // Falls back to per-target playback when PlayCenterPoint is off, the list is
                // empty, or no battle is running.
                if (PlayCenterPoint && targets.Count > 0 && BattleHelper.IsInBattle)
                {
                    GameObject fxHit = null;
                    Vector3 center = Vector3.zero;
                    //目标为一个个体的时候取该个体的中心值。目标为两个个体的时候，取2个个体连线的中央。其他情况先不实现
                    if (targets.Count == 1 && targets[0].Model != null)
                    {
                        center = targets[0].Model.CenterPos;
                    }
                    else if (targets.Count > 1)
                    {
                        // List.Sort reorders the caller's list in place by PositionInBattle, so
                        // First and Last are then the lowest and highest positions, and the caller
                        // sees the new order.
                        targets.Sort((BattleRole x, BattleRole y) => { return x.PositionInBattle.CompareTo(y.PositionInBattle); });
                        Vector3 tempPos = Vector3.zero;
                        // If either end is null or has no model, tempPos stays at the origin, and
                        // the averages below include that zero.
                        if (targets.First() != null && targets.First().Model != null && targets.Last() != null && targets.Last().Model != null)
                        {
                            tempPos = (targets.First().Model.CenterPos + targets.Last().Model.CenterPos) / 2;
                        }
                        if (targets.Count == 2)
                        {
                            // With exactly two targets the centre is their midpoint.
                            center = tempPos;
                        }
                        else if(targets[1] != null && targets[1].Model != null)
                        {
                            // With three or more targets only the two ends and the second entry
                            // count: end centres at x=0 and x=4 give tempPos x=2, and a second
                            // entry at x=1 gives centre x=1.5.
                            center = (tempPos + targets[1].Model.CenterPos) / 2;
                        }
                    }

                    // Moves the point halfway toward the initiator: a group centre at x=4 with
                    // self at x=0 gives x=2.
                    if (IsGroupCenter && self != null && self.Model != null)
                    {
                        center = (self.Model.CenterPos + center) / 2;
                    }
                    //预加载特效
                    if (UseSameFx)
                    {
                        // UseSameFx reuses the single-target source fields; otherwise the Point
                        // fields are used, checked in the same frame-effect, reference, path
                        // order.
                        if (UseFrameEffect)
                        {
                            fxHit = MODHelper.CreatFrameEffect(EffectName, EffectAnimName);
                        }
                        else if (FxPathReference != null && !string.IsNullOrEmpty(FxPathReference.Key))
                        {
                            // The loader hands the instance to the callback, which stores it in
                            // fxHit; if the callback never runs, fxHit stays null and no placement
                            // or recycling happens.
                            await ResourceLibraryHelper.GetResLoad(FxPathReference, true,o => fxHit = o);
                        }
                        else
                        {
                            await GameHelper.Alloc<GameObject>(FxPath, o => fxHit = o);
                        }
                    }
                    else
                    {
                        if (PointUseFrameEffect)
                        {
                            fxHit = MODHelper.CreatFrameEffect(PointEffectName, PointEffectAnimName);
                        }
                        else if (PointFxPathReference != null && !string.IsNullOrEmpty(PointFxPathReference.Key))
                        {
                            await ResourceLibraryHelper.GetResLoad(PointFxPathReference, true,o => fxHit = o);
                        }
                        else
                        {
                            await GameHelper.Alloc<GameObject>(PlayCenterPointFxPath, o => fxHit = o);
                        }
                    }
                    // Placement happens only when the room's scene tip root exists; without it, a
                    // loaded instance keeps the transform it was created with but is still
                    // recycled after the wait.
                    if (fxHit != null && BattleHelper.FightContent.Room != null && BattleHelper.FightContent.Room.RoomEntity != null && BattleHelper.FightContent.Room.RoomEntity.SceneTipRoot != null)
                    {
                        var parent = BattleHelper.FightContent.Room.RoomEntity.SceneTipRoot as Transform;
                        GameHelper.RestTransform(fxHit.transform, parent);
                        // The world position is assigned after the reparenting call, so the
                        // computed centre is the last value written.
                        fxHit.transform.position = center;
                    }
                    //等待击中时间
                    await new WaitForSeconds(Duration);
                    //销毁角色特效
                    if (fxHit != null)
                    {
                        // Handed to GameHelper.Recycle only after the full Duration has passed.
                        GameHelper.Recycle(fxHit.transform, true);
                    }
                }
                else
                {
                    for (int i = 0; i < targets.Count; i++)
                    {
                        var target = targets[i];
                        if (target != null && target.Model != null)
                        {
                            if (UseFrameEffect)
                            {
                                // These calls are not awaited, so every target's effect starts
                                // without waiting for the one before.
                                target.Model.PlayFx(EffectName, EffectAnimName, Duration, PointType);
                            }
                            else if (FxPathReference != null && !string.IsNullOrEmpty(FxPathReference.Key))
                            {
                                target.Model.PlayFx(FxPathReference, Duration, PointType);
                            }
                            else
                            {
                                target.Model.PlayDisposableFx(FxPath, Duration, PointType);
                            }
                        }
                    }
                    // A single wait follows the loop, so the method ends about Duration seconds
                    // after all effects were started.
                    await new WaitForSeconds(Duration);
                }
            }
        }
    }
}
