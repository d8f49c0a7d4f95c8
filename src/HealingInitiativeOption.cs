/*
 * Heals a role, first reviving it if it is dead, and removes some of the listed buffs. Run parses
 * RecoverHp into a minimum and maximum, then chooses which buff ids to remove, and only after that
 * applies the heal and then the removals, awaiting each step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;

using UnityEngine;
using Sirenix.OdinInspector;

[LabelText("抢救")]
public class HealingInitiativeOption : BaseInitiativeSkillOption
{
    [LabelText("可移除的异常状态")]
    [ValueDropdown("@MODHelper.EditorConfigBuffList")]
    public List<int> CanRemoveBuffList = new List<int>();

    [LabelText("恢复的血量")]
    public string RecoverHp;

    [LabelText("移除的异常状态数量")]
    public int RemoveBuffCount;


    public override async Task Run(Game.BattleRole role)
    {
        int minRecoverHp = 0;
        int maxRecoverHp = 0;

        int numHp = 0;
        // RecoverHp accepts three forms: a plain integer such as "5" gives a range of 5 to 5; text
        // containing D or d is rolled once as dice, so min equals max; otherwise "3-7" gives 3 to
        // 7.
        if (int.TryParse(RecoverHp, out numHp))
        {
            minRecoverHp = numHp;
            maxRecoverHp = numHp;
        }
        else if (RecoverHp.Contains("D") || RecoverHp.Contains("d"))
        {
            DiceValueData recoverDiceValueData = new DiceValueData();
            recoverDiceValueData.FreshDiceValue(RecoverHp);

            minRecoverHp = recoverDiceValueData.GetValue(false);
            maxRecoverHp = minRecoverHp;
        }
        else
        {
            // Text that fits none of the forms leaves both bounds at 0, and healing is then
            // skipped below.
            string[] rangeValues = RecoverHp.Split('-');
            if (rangeValues != null && rangeValues.Length == 2)
            {
                minRecoverHp = int.Parse(rangeValues[0]);
                maxRecoverHp = int.Parse(rangeValues[1]);
            }
        }


        List<int> toRemoveBuff = new List<int>();
        if (CanRemoveBuffList.Count > 0)
        {
            // Asking for as many ids as are listed, or more, removes every listed id without a
            // roll.
            if (RemoveBuffCount >= CanRemoveBuffList.Count)
            {
                toRemoveBuff.AddRange(CanRemoveBuffList);
            }
            else
            {
                List<int> tempCanRemoveBuffList = new List<int>();
                tempCanRemoveBuffList.AddRange(CanRemoveBuffList);

                // Each pick is taken out of the copy, so no id is chosen twice; for example, 2
                // picks from [10, 20, 30] give two different ids.
                for (int i = 0; i < RemoveBuffCount; i++)
                {
                    int randomIndex = BattleHelper.RandomRange(0, tempCanRemoveBuffList.Count);
                    int buffId = tempCanRemoveBuffList[randomIndex];
                    toRemoveBuff.Add(buffId);
                    tempCanRemoveBuffList.RemoveAt(randomIndex);
                }
            }
        }

        // Healing needs both bounds above zero; otherwise revival is skipped as well, and a dead
        // role stays dead.
        if (minRecoverHp > 0 && maxRecoverHp > 0)
        {
            if (role.IsDeath)
            {
                // A dead role is set to severe wound before the heal is applied.
                await role.SetLiftState(ELifeState.SevereWound, false, true);
            }

            if (minRecoverHp == maxRecoverHp)
            {
                await role.RecoverSelf(minRecoverHp, false, null);
            }
            else
            {
                // max + 1 is passed as the upper bound, so for "3-7" the call is RandomRange(3,
                // 8).
                int randomValue = BattleHelper.RandomRange(minRecoverHp, maxRecoverHp + 1);
                await role.RecoverSelf(randomValue, false, null);
            }
        }

        // Buff removal runs even when no healing happened.
        if (toRemoveBuff.Count > 0)
        {
            for (int i = 0; i < toRemoveBuff.Count; i++)
            {
                int buffId = toRemoveBuff[i];
                await BuffHelper.RemoveBuff(role, buffId, true, null);
            }
        }
    }
}
