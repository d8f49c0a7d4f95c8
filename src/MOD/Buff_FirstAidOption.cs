/*
 * Applies a first-aid result carried in the trigger arguments: healing within a range, reviving a
 * dead target first, and removing buffs by id.
 */
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 急救
    /// </summary>
    [LabelText("急救")]
    public class Buff_FirstAidOption : BaseBuffOption
    {
        [HideInInspector]
        public int Id;

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (paramArgs == null)
                return;

            BattleSkillEvent.FirstAidParamData firstAidParam = null;
            // Only a single argument of the first-aid type is accepted; any other count or type
            // does nothing.
            if (paramArgs.Length == 1)
            {
                firstAidParam = paramArgs[0] as BattleSkillEvent.FirstAidParamData;
            }

            if (firstAidParam != null)
            {
                int minRecoverHp = firstAidParam.MinRecoverHp;
                int maxRecoverHp = firstAidParam.MaxRecoverHp;
                List<int> toRemoveBuff = firstAidParam.ToRemoveBuffs;

                // Healing needs both bounds above zero; a zero or negative bound skips healing but
                // still removes buffs.
                if (minRecoverHp > 0 && maxRecoverHp > 0)
                {
                    // A dead target is first set to severe wound so that the recovery below can
                    // apply.
                    if (target.IsDeath)
                    {
                        //先使死者恢复到重伤状态
                        await target.SetLiftState(ELifeState.SevereWound, false, true);
                    }
                    
                    if (minRecoverHp == maxRecoverHp)
                    {
                        await target.RecoverSelf(minRecoverHp);
                    }
                    else
                    {
                        // The upper bound is passed as max + 1; for example, min 2 and max 5 call
                        // RandomRange(2, 6).
                        var randValue = BattleHelper.RandomRange(minRecoverHp, maxRecoverHp + 1);
                        await target.RecoverSelf(randValue);
                    }
                }

                // Buffs are removed one after another, in list order.
                if (toRemoveBuff.Count > 0)
                {
                    for (int i = 0; i < toRemoveBuff.Count; ++i)
                    {
                        int removeBuffId = toRemoveBuff[i];
                        await BuffHelper.RemoveBuff(target,removeBuffId);
                    }
                }
            }
        }

      
    }
}
