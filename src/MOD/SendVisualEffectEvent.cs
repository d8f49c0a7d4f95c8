/*
 * Finds effect instances whose object names contain the reference key under the initiator, under
 * each target and under the battle room's scene tip root, then sends a named event to every
 * VisualEffect beneath them. Matching is by substring of transform names at any depth, so a
 * matched object and a matched child of it are both collected. If enabled, the matched instances
 * are recycled after an optional wait. Nothing is searched when the reference has no key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.VFX;

namespace MOD
{
    [Sirenix.OdinInspector.LabelText("触发特效事件(仅限VisualEffect)")]
    public class SendVisualEffectEvent : EffectShowBaseData
    {
        [Sirenix.OdinInspector.LabelText("寻找特效")] 
        public PrefabResoureReference FxPathReference = new PrefabResoureReference() { ReferenceType = EPrefabReferenceType.Effect };
        
        [Sirenix.OdinInspector.LabelText("事件名")]
        public string EventName;
        [Sirenix.OdinInspector.LabelText("触发事件后销毁特效")]
        public bool DestroyAfterTriggerEvent = false;
        [Sirenix.OdinInspector.ShowIf("@DestroyAfterTriggerEvent == true")][Sirenix.OdinInspector.LabelText("销毁特效前的等待时间")]
        public float WaitTimeBeforeDestroy;
        public override async void Play(Game.BattleRole self, List<Game.BattleRole> targets)
        {
            if (FxPathReference != null && !string.IsNullOrEmpty(FxPathReference.Key))
            {
                List<VisualEffect> effects = new List<VisualEffect>();
                List<Transform> insts = new List<Transform>();
                //查找己方GameObject
                if (self != null && self.Model != null)
                {
                    // The parameterless GetComponentsInChildren includes the model's own transform
                    // and skips inactive children.
                    var ts = self.Model.gameObject.GetComponentsInChildren<Transform>();
                    for (int i = 0; i < ts.Length; i++)
                    {
                        //从创建时就设定名字的实例和
                        if (ts[i].name.Contains(FxPathReference.Key))
                        {
                            insts.Add(ts[i]);
                        }
                    }
                }
                //查找目标GameObject
                if (targets != null)
                {
                    for (int i = 0; i < targets.Count; i++)
                    {
                        var target = targets[i];
                        // Entries must not be null, because target.Model is read without a check.
                        if (target.Model != null)
                        {
                            var ts = target.Model.gameObject.GetComponentsInChildren<Transform>();
                            for (int j = 0; j < ts.Length; j++)
                            {
                                //从创建时就设定名字的实例和
                                if (ts[j].name.Contains(FxPathReference.Key))
                                {
                                    insts.Add(ts[j]);
                                }
                            }
                        }
                    }
                }
                //查找场景内GameObject (场景物件不太可能会随机出现两个，暂不考虑)
                if (BattleHelper.IsInBattle && BattleHelper.FightContent.Room != null && BattleHelper.FightContent.Room.RoomEntity != null && BattleHelper.FightContent.Room.RoomEntity.SceneTipRoot != null)
                {
                    var parent = BattleHelper.FightContent.Room.RoomEntity.SceneTipRoot as Transform;
                    // This root is where PlayRoleEffectData parents its group-centre instance, so
                    // effects placed there are found as well.
                    var ts = parent.GetComponentsInChildren<Transform>();
                    for (int i = 0; i < ts.Length; i++)
                    {
                        //从创建时就设定名字的实例和
                        if (ts[i].name.Contains(FxPathReference.Key))
                        {
                            insts.Add(ts[i]);
                        }
                    }
                }
                if (insts.Count > 0)
                {
                    //将每个实例信息里面的特效组件放到列表
                    for (int i = 0; i < insts.Count; i++)
                    {
                        // When a transform and one of its children both matched, their
                        // VisualEffects are collected twice, and those effects receive the event
                        // more than once.
                        var effs = insts[i].GetComponentsInChildren<VisualEffect>();
                        effects.AddRange(effs);
                    }
                }
                if (effects.Count > 0)
                {
                    //触发特效
                    effects.ForEach(o =>
                    {
                        // EventName is passed to each effect's SendEvent unchanged.
                        o.SendEvent(EventName);
                    });
                }
                // Recycling needs at least one VisualEffect to have been found; matches without
                // one are left in place.
                if (DestroyAfterTriggerEvent && insts.Count > 0 && effects.Count > 0)
                {
                    //触发后销毁特效
                    if (WaitTimeBeforeDestroy > 0)
                    {
                        // The wait only happens for a positive delay; zero or a negative value
                        // recycles at once.
                        await new WaitForSeconds(WaitTimeBeforeDestroy);
                    }
                    for (int i = insts.Count - 1; i>=0 ; i--)
                    {
                        // Every matched transform is passed to Recycle, nested matches included,
                        // not only the top-level ones.
                        GameHelper.Recycle(insts[i], true);
                    }
                    insts = null;
                }
            }
        }
    }
}
