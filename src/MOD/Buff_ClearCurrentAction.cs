/*
 * Cancels a battle role's queued action when a buff fires, then refreshes the battle panel's skill
 * icons and action order and adds an ActionClear entry to the battle log. Nothing happens outside
 * battle, when the target is null, or when the role has no current behaviour.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("清理当前行动")]
    public class Buff_ClearCurrentAction:BaseBuffOption
    {
        /// <summary>
        /// 主要行为方法（持续性增益效果）
        /// </summary>
        /// <param name="buff">所属Buff数据</param>
        /// <param name="target">作用目标</param>
        /// <param name="paramArgs">可变参数</param>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (target == null || target.CurrentBehaviourData == null || BattleHelper.IsInBattle == false)
            {
                return;
            }
            // An action with neither skill data nor magic data can always be cancelled. Skill data
            // is checked first, so its CanBeCancelled decides when both are set.
            bool isValid = true;
            if (target.CurrentBehaviourData.BattleSkillData != null)
            {
                isValid = target.CurrentBehaviourData.BattleSkillData.CanBeCancelled;
            }
            else if (target.CurrentBehaviourData.MagicData != null)
            {
                isValid = target.CurrentBehaviourData.MagicData.CanBeCancelled;
            }
            // An action that is already running is left alone, even if it could be cancelled.
            if (isValid && target.CurrentBehaviourData.IsRunning==false)
            {
                await target.CurrentBehaviourData.Clear();
                await PrefabSingleton<UIBattlePanel>.Instance.UpdateSkillIconAndActionOrder();
                if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                {
                    BattleSkillEffectLogData logData = new BattleSkillEffectLogData();
                    logData.LogType = EBattleLogType.Buff;
                    logData.EffectType = EBattleLogEffectType.ActionClear;
                    logData.BuffId = buff.Id;
                    BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(logData, target);
                }
            }
        }
    }
}
