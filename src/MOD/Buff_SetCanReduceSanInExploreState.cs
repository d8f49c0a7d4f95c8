/*
 * Buff option that records, per buff source, whether each targeted role may lose sanity during
 * exploration. OnAction either sets an entry in the role's CanReduceSanInExplore keyed by
 * buff.SourceKey or, with IsRemove, removes that entry. OnRemove always removes it. Roles without
 * Data are skipped.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("能否在探索中减少精神值")]
    public class Buff_SetCanReduceSanInExploreState : BaseBuffOption
    {
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;
        [ShowIf("@IsRemove == false", true)]
        [LabelText("无法减少精神值")] 
        public bool CannotReduce;
        /// <summary>
        /// Turns OnAction into a removal of this source's entry and hides CannotReduce in the
        /// inspector.
        /// </summary>
        [LabelText("移除记录")]
        public bool IsRemove;
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        
        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            if (buff == null)
            {
                return;
            }
            // A null buff returns early above because buff.SourceKey is the entry key.
            var targets = GetTargets(buff, target, TargetType, TargetAddData);
            if (targets.Count > 0)
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    var role = targets[i];
                    if (role.Data != null)
                    {
                        if (IsRemove)
                        {
                            role.Data.CanReduceSanInExplore.Remove(buff.SourceKey);
                            continue;
                        }
                        // The stored value is the inverse of CannotReduce, so ticking CannotReduce
                        // stores false for this source.
                        role.Data.CanReduceSanInExplore.SetActive(buff.SourceKey, !CannotReduce);
                    }
                }
            }
        }

        /// <summary>
        /// Targets are resolved again here, so a role that no longer matches keeps its entry.
        /// </summary>
        public override async Task OnRemove(BuffData buff, Game.BattleRole target)
        {
            if (buff == null)
            {
                return;
            }
            var targets = GetTargets(buff, target, TargetType, TargetAddData);
            if (targets.Count > 0)
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    var role = targets[i];
                    if (role.Data != null)
                    {
                        role.Data.CanReduceSanInExplore.Remove(buff.SourceKey);
                    }
                }
            }
        }
    }
}
