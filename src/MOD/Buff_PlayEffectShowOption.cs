/*
 * Plays a configured effect show from the role passed in toward targets resolved by TargetType and
 * TargetAddData. Targets are resolved first, but nothing plays when the show is null or has no
 * entries.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 播放表演序列
    /// </summary>
    [LabelText("播放表演序列")]
    public class Buff_PlayEffectShowOption : BaseBuffOption
    {
        [LabelText("生效目标")]public EBuffOptionTargetType TargetType = EBuffOptionTargetType.SkillTargets;
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        [LabelText("表演序列")]public EffectShowData EffectShow = new EffectShowData();
        [LabelText("不阻塞线程")] public bool IsUnBlock;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            var targets = GetTargets(buff, target, TargetType, TargetAddData);
            if (EffectShow != null && EffectShow.EffectShows.Count > 0)
            {
                if (!IsUnBlock)
                {
                    await EffectShow.Play(target, targets);
                }
                else
                {
                    // The returned task is dropped, so OnAction ends before the show does.
                    EffectShow.Play(target, targets);
                }
            }
        }
    }
}
