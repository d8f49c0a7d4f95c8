/*
 * Battle effect that summons repeatedly until the caster's side is full. It makes at most three
 * attempts, and runs the extra option before every attempt after the first.
 */
using Sirenix.OdinInspector;
using System.Threading.Tasks;

namespace BattleSkillEvent
{
    [LabelText("炎之精召唤术（非通用效果）")]
    public class SummonFireVampireSkillOption : BattleSkillBaseOption
    {
        [LabelText("法术id")]
        [ValueDropdown("@MODHelper.EditorMagicIdList")]
        public int MagicSkillId;

        public BattleSkillBaseOption Opt = new BattleSkillBaseOption();
        public AddSummonRoleOption SummonOpt = new AddSummonRoleOption();
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // The side being filled is the enemy wave when the caster is not an ally, and the
            // allies otherwise; both are capped by MaxTeammateCount.
            int maxCount = BattleConfig.Instance.MaxTeammateCount;
            // Starting at 0 guarantees at least one attempt unless maxCount is 0 or below. For
            // example, with a cap of 4 and 2 allies: attempt 1 makes 3, attempt 2 makes 4, and the
            // loop stops.
            int curCount = 0;
            int addNub = 0;
            while (curCount < maxCount)
            {
                // The loop also ends once the fight is over, after three attempts, or when no
                // summon option is set.
                if ((BattleHelper.IsInBattle && BattleHelper.FightContent.IsFightOver) || addNub >= 3 || SummonOpt == null)
                {
                    break;
                }
                addNub++;
                try
                {
                    // The first attempt only summons; from the second attempt on, Opt runs before
                    // each summon.
                    if (addNub > 1)
                        await Opt.Run(data, param);
                    await SummonOpt.Run(data, param);
                }
                catch
                {
                    // An exception from either option ends the loop without being rethrown.
                    break;
                }
                // The count is re-read after each summon, so summons that fail or get removed are
                // retried until the attempt limit.
                if (data.Self.IsAlly == false)
                {
                    curCount = BattleHelper.FightContent.CurWaveEnemies.Count;
                }
                else
                {
                    curCount = BattleHelper.FightContent.Allies.Count;
                }
            }
        }
    }
}
