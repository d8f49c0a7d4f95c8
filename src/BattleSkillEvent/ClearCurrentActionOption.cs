/*
 * Cancels the pending action of each target. For a target with current behaviour data, the cancel
 * flag comes from its battle skill, or else from its magic data. The action is cleared only when
 * that flag allows it or IsForce is set, and only if the action is not already running. After each
 * clear the caster's buffs may fire, the battle panel's skill icons and action order are
 * refreshed, and the clear is logged when a log recorder exists.
 */
using GamePlayEvent.TimeLine;
using Sirenix.OdinInspector;
using System.Threading.Tasks;

namespace BattleSkillEvent
{
    [LabelText("清理当前行动")]
    [HelpLink("https://help.example/cgigk7/depersonal/iit00h7p2pf38qdh#noLWt")]
    public class ClearCurrentActionOption : BattleSkillBaseOption
    {
        [LabelText("目标类型")]
        public ETargetType TargetType;

        [LabelText("是否强制清理")]
        public bool IsForce;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            var targets = GetTargets(data, TargetType, param);
            if (targets.Count > 0)
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    var target = targets[i];
                    if (target.CurrentBehaviourData != null)
                    {
                        // Behaviour data with neither battle skill nor magic data counts as
                        // cancellable.
                        var canClear = true;
                        // When both are present, the battle skill's flag wins over the magic
                        // data's flag.
                        if (target.CurrentBehaviourData.BattleSkillData != null)
                        {
                            canClear = target.CurrentBehaviourData.BattleSkillData.CanBeCancelled;
                        }
                        else if (target.CurrentBehaviourData.MagicData != null)
                        {
                            canClear = target.CurrentBehaviourData.MagicData.CanBeCancelled;
                        }
                        if (canClear || IsForce)
                        {
                            // IsForce overrides CanBeCancelled but not this check, so an action
                            // that is already running is never cleared here.
                            if (!target.CurrentBehaviourData.IsRunning)
                            {
                                // True only when caster and target are on opposite sides. Clearing
                                // an ally's action fires no ClearEnemyActionSuccess trigger.
                                bool jude = data.Self.IsAlly != target.IsAlly;
                                await target.CurrentBehaviourData.Clear();
                                if (jude)
                                {
                                    await data.Self.TriggerBuffs(EBuffTriggerType.ClearEnemyActionSuccess, target);
                                }
                                //更新图标和速度条
                                await PrefabSingleton<UIBattlePanel>.Instance.UpdateSkillIconAndActionOrder();
                                if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                                {
                                    var logData = new BattleSkillEffectLogData() { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.ActionClear };
                                    BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(logData, target);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
