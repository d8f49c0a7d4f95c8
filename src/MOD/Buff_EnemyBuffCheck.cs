/*
 * Buff condition that succeeds when any role on the side opposing the buff's holder carries a
 * matching buff. The holder's IsAlly picks which list to scan, and the scan returns true on the
 * first match.
 */
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;

namespace MOD
{
    /// <summary>
    /// 敌人buff存在检测
    /// </summary>
    [LabelText("敌人buff存在检测")]
    public class Buff_EnemyBuffCheck : BaseBuffCheck
    {
        /// <summary>
        /// Used only when BuffType is None; any other BuffType replaces the id test with an
        /// effect-type test.
        /// </summary>
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [ShowIf("@BuffType==EBuffEffectType.None")]
        [LabelText("buff id")]
        public int BuffId;
        
        [LabelText("buff类型")]
        public EBuffEffectType BuffType;
        
        public override bool IsReach(BuffData buff, params object[] args)
        {
            // The side choice here ignores the charm tag. A non-ally holder scans Allies and an
            // ally holder scans CurWaveEnemies, with no IsDeath filter.
            if (!buff.TargetRole.IsAlly)
            {
                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                {
                    var role = BattleHelper.FightContent.Allies[i];
                    if (BuffType != EBuffEffectType.None)
                    {
                        if (BuffHelper.HaveBuff(role, BuffType))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        // By id, presence is judged by GetBuff returning non-null rather than by
                        // HaveBuff.
                        if (BuffHelper.GetBuff(role, BuffId) != null)
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                {
                    var role = BattleHelper.FightContent.CurWaveEnemies[i];
                    if (BuffType != EBuffEffectType.None)
                    {
                        if (BuffHelper.HaveBuff(role, BuffType))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (BuffHelper.GetBuff(role, BuffId) != null)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
