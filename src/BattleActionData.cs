/*
 * Base for a battle action bound to one role. Install stores the role on the action and on its
 * dice result, and Clear resets that dice result so it can be reused. Subclasses override the
 * empty Run and UnInstall.
 */
using UnityEngine;
using MOD;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using Sirenix.Serialization;

public class BattleActionData
{
    [ES3NonSerializable]
    public Game.BattleRole Self;
    public DiceResultData RollDice = new DiceResultData();
   

    public virtual async Task Install(Game.BattleRole role)
    {
        Self = role;
        RollDice.Role = role;
    }

    public virtual async Task UnInstall()
    {
       
    }


    public virtual async Task Run()
    {
       
    }

    public virtual async Task Clear()
    {
        RollDice.Clear();
    }
}
