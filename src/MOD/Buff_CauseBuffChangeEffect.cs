/*
 * Buff option that reacts when the role it runs for causes a buff change on a role. It checks the
 * buff's id and effect type and which side the affected role is on, then runs either its success
 * or its failure option list against that role. The trigger must pass exactly two arguments: the
 * affected role, then the buff id as a boxed int.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("自身导致角色buff变化的后续处理（仅适用于自身导致角色buff变化的触发点）")]
    public class Buff_CauseBuffChangeEffect : BaseBuffOption
    {
        [LabelText("检查buff")]
        public bool CheckBuff;
        [ShowIf("@CheckBuff == true"), ValueDropdown("@MODHelper.EditorConfigBuffList"), LabelText("buff id 限制")]
        public int BuffId;
        [ShowIf("@CheckBuff == true"), LabelText("buff 类型限制")]
        public EBuffEffectType BuffEffectType;
        
        [LabelText("检查目标角色")]
        public bool CheckTarget;
        [ShowIf("@CheckTarget == true"), LabelText("是否为友方")]
        public bool IsAlly;
        [ShowIf("@CheckTarget == true && IsAlly"), LabelText("包含自身")]
        public bool IncludeSelf;
        
        [LabelText("检查成功效果")]
        public List<BaseBuffOption> SuccessOpts = new List<BaseBuffOption>();
        [LabelText("检查失败效果")]
        public List<BaseBuffOption> FailOpts = new List<BaseBuffOption>();
        
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (target != null && paramArgs != null && paramArgs.Length == 2)
            {
                BattleRole targetRole = null;
                if (paramArgs[0] is BattleRole)
                {
                    targetRole = paramArgs[0] as BattleRole;
                }

                // This is a direct unboxing cast: anything other than a boxed int here throws
                // instead of being skipped.
                int buffId = (int)paramArgs[1];
                
                // A buff id of 0 ends the call with neither list run.
                if (targetRole == null || buffId == 0) return;
                
                //是否检查成功
                bool isSuccess = true;
                //检查buff
                if (CheckBuff)
                {
                    // If no config exists for the id, the buff check stays passed.
                    var cfg = Singleton<ResManager>.Instance.BuffFactory.GetConfig(buffId);
                    if (cfg != null)
                    {
                        //buff id 限制
                        if (BuffId > 0)
                        {
                            // A BuffId of 0 or below allows any id; a positive BuffId must equal
                            // the incoming id exactly.
                            isSuccess = buffId == BuffId;
                        }
                        //buff类型限制
                        if (BuffEffectType != EBuffEffectType.None)
                        {
                            // The type result is combined with the id result, so both limits must
                            // hold. Example: BuffId 5 with a matching type still fails for
                            // incoming id 6.
                            isSuccess = isSuccess && cfg.BuffEffectType == BuffEffectType;
                        }
                    }
                }

                //是否检查目标角色
                bool isTargetSuccess = true;
                // The side rules match Buff_CauseAttrChangeEffect: same side with or without
                // target itself, or the opposite side.
                if (CheckTarget)
                {
                    if (IsAlly)
                    {
                        if (IncludeSelf)
                        {
                            isTargetSuccess = target.IsAlly == targetRole.IsAlly;
                        }
                        else
                        {
                            //自身不行
                            if (target != targetRole) isTargetSuccess = target.IsAlly == targetRole.IsAlly;
                            else isTargetSuccess = false;
                        }
                    }
                    else
                    {
                        isTargetSuccess = target.IsAlly != targetRole.IsAlly;
                    }
                }

                //执行
                if (isSuccess && isTargetSuccess)
                {
                    //执行成功效果
                    for (int i = 0; i < SuccessOpts.Count; i++)
                    {
                        // Each option is awaited in turn with the affected role and both original
                        // arguments.
                        await SuccessOpts[i].OnAction(buff, targetRole, paramArgs);
                    }
                }
                else
                {
                    //执行失败效果
                    for (int i = 0; i < FailOpts.Count; i++)
                    {
                        // Runs when either check failed.
                        await FailOpts[i].OnAction(buff, targetRole, paramArgs);
                    }
                }
            }
        }
    }
}
