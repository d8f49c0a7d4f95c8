/*
 * Plays one scene effect during battle, either a frame animation effect by name or a prefab loaded
 * from a resource reference or an older path. Play checks that the chosen source is configured,
 * creates or loads the object, passes it to RestTransform with the room's SceneTipRoot, and
 * optionally moves it to a role anchor plus offset. It then either registers the object as a
 * looping effect on the fight content or recycles it after Duration. Play is async void, so
 * callers cannot await it and control returns to them at its first await.
 */
using System.Collections.Generic;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 播放场景特效
    /// </summary>
    [LabelText("播放场景特效数据")]
    public class PlaySceneEffectData : EffectShowBaseData
    {
        #region 配置

        /// <summary>
        /// 使用帧动画特效
        /// </summary>
        [LabelText("使用帧动画特效")]
        public bool UseFrameEffect = false;
        
        /// <summary>
        /// 旧版特效路径
        /// </summary>
        [LabelText("旧版特效(仅作查看用)")]
        public string FxPath;
        
        
        /// <summary>
        /// 特效资源引用
        /// </summary>
        [LabelText("新版特效")]
        [ShowIf("@UseFrameEffect == false")]
        public PrefabResoureReference FxPathReference = new PrefabResoureReference()
        {
            ReferenceType = EPrefabReferenceType.Effect,
        };
        
        /// <summary>
        /// 特效名称
        /// </summary>
        [LabelText("特效名称")]
        [ShowIf("@UseFrameEffect == true")]
        [ValueDropdown("@MODHelper.AllExtraAnim")]
        public string EffectName = null;
        
        /// <summary>
        /// 特效动画名称，模拟编辑器中的“动作”概念
        /// </summary>
        [LabelText("特效动画名称")]
        [ShowIf("@UseFrameEffect == true")]
        public string EffectAnimName;

        /// <summary>
        /// 是否循环播放
        /// </summary>
        [LabelText("循环播放")]
        public bool IsLoop = false;

        /// <summary>
        /// 持续时间
        /// </summary>
        [LabelText("持续时间")]
        [ShowIf("@IsLoop == false")]
        public float Duration = 0f;

        /// <summary>
        /// 播放特效的目标类型
        /// </summary>
        [LabelText("播放位置")]
        public EScenePointType PointType = EScenePointType.None;

        /// <summary>
        /// 角色位置
        /// </summary>
        [LabelText("角色位置")]
        [ShowIf("@PointType == EScenePointType.SelfPos")]
        public ERolePointType RolePointType = ERolePointType.None;

        /// <summary>
        /// 位置偏移量
        /// </summary>
        [LabelText("位置偏移")]
        [ShowIf("@PointType == EScenePointType.SelfPos")]
        public Vector3 OffSet = Vector3.zero;

        #endregion

        /// <summary>
        /// 播放
        /// </summary>
        /// <param name="self"></param>
        /// <param name="targets"></param>
        public override async void Play(BattleRole self, List<BattleRole> targets)
        {
            // Outside battle nothing is created at all.
            if (BattleHelper.IsInBattle)
            {
                if (UseFrameEffect)
                {
                    // Exits when the selected source has nothing to play: frame mode needs
                    // EffectName, and prefab mode needs FxPath or a FxPathReference with a Key.
                    if (string.IsNullOrEmpty(EffectName))
                    {
                        return;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(FxPath))
                    {
                        if (FxPathReference == null || string.IsNullOrEmpty(FxPathReference.Key))
                        {
                            return;
                        }
                    }
                }
                GameObject fxHit = null;
                if (UseFrameEffect)
                {
                    fxHit = MODHelper.CreatFrameEffect(EffectName, EffectAnimName);
                }
                else
                {
                    // A reference with a Key takes priority over FxPath; FxPath is loaded only
                    // when the reference is missing or its Key is empty.
                    if (FxPathReference != null && !string.IsNullOrEmpty(FxPathReference.Key))
                    {
                        await ResourceLibraryHelper.GetResLoad(FxPathReference, true, (o) => { fxHit = o; });
                    }
                    else //旧版兼容
                    {
                        await GameHelper.Alloc<GameObject>(FxPath, (o) => { fxHit = o; });
                    }
                }
                if (fxHit != null)
                {
                    var scenePos =BattleHelper.FightContent.Room.RoomEntity.SceneTipRoot;
                    // pos starts as OffSet alone, so under SelfPos with a null self or model the
                    // effect is moved to OffSet in world space.
                    var pos = OffSet;
                    switch (PointType)
                    {
                        case EScenePointType.SelfPos:

                            if (self != null && self.Model != null)
                            {
                                Transform trans = self.Model.Trans_Center;
                                // None and any unlisted anchor fall back to Trans_Center; for
                                // example Head with OffSet (0, 1, 0) puts the effect one unit
                                // above the head anchor.
                                switch (RolePointType)
                                {
                                    case ERolePointType.None:
                                    case ERolePointType.Center:
                                        trans = self.Model.Trans_Center;
                                        break;
                                    case ERolePointType.Head:
                                        trans = self.Model.Trans_Head;
                                        break;
                                    case ERolePointType.Base:
                                        trans = self.Model.Trans_Base;
                                        break;
                                    case ERolePointType.Front:
                                        trans = self.Model.Trans_Front;
                                        break;
                                    case ERolePointType.Back:
                                        trans = self.Model.Trans_Back;
                                        break;
                                    default:
                                        break;
                                }

                                pos = trans.position + OffSet;
                            }
                            
                            break;
                    }
                    
                    // Every loaded effect goes through RestTransform with SceneTipRoot; only
                    // SelfPos then overrides its world position, and other point types keep the
                    // placement RestTransform gave.
                    GameHelper.RestTransform(fxHit.transform, scenePos);

                    if (PointType == EScenePointType.SelfPos)
                    {
                        fxHit.transform.position = pos;
                    }
                }

                #region 移除特效流程
                
                // Looping effects are not timed here; they are handed to BattleLoopEffectRecords
                // on the fight content, even when loading returned null.
                if (IsLoop)
                {
                    BattleHelper.FightContent.BattleLoopEffectRecords.Add(new BattleLoopEffectRecord
                    {
                        FXGameobject = fxHit,
                    });
                }
                else
                {
                    //添加定时回收
                    await new WaitForSeconds(Duration);
                    // Duration is waited even when nothing was created, and recycling only happens
                    // for an existing object; WaitForSeconds uses scaled time, so the battle
                    // animation speed changes the real wait.
                    if (fxHit != null)
                    {
                        GameHelper.Recycle(fxHit.transform);
                    }
                }

                #endregion
            }
        }
    }
}
