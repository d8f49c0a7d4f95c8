/*
 * Base for a selectable option. It keeps a key that is made on first use and shown in the
 * inspector, plus a selection state and an explore-interaction flag that are not saved. Subclasses
 * override the description and the two async dice-result methods, which do nothing here.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

public class BaseSelectData : MOD_ES3Data
{
    [ShowInInspector]
    public string BaseKey
    {
        get
        {
            return GetKey();
        }
    }

    [HideInInspector]
    public string _baseKey;

    [HideInInspector]
    [ES3NonSerializable]
    public ESelectSkillState State;

    [HideInInspector]
    [ES3NonSerializable]
    public bool IsExploreNpcInteract;

    public virtual string GetShowDesc()
    {
        return "";
    }

    /// <summary>
    /// Fills _baseKey from this instance's hash code on the first call, so the key then stays
    /// fixed, and a saved non-empty value is kept as it is.
    /// </summary>
    public virtual string GetKey()
    {
        if (string.IsNullOrEmpty(_baseKey))
        {
            _baseKey = GetHashCode().ToString();
        }
        return _baseKey;
    }

    public void SetState(ESelectSkillState state)
    {
        State = state;
    }

    /// <summary>
    /// The body is empty, so a subclass decides how a dice result is reached and when callback gets
    /// it; this base never invokes callback.
    /// </summary>
    public virtual async Task GetResult(UnityAction<EDiceResult> callback, Game.BattleRole role, bool BigAll = true, 
        EDiceResult fixedResult = EDiceResult.None, PseudorandomDiceResultData pseudorandomDiceData = null)
    {
        
    }
    
    public virtual async Task GetResultByCompare(UnityAction<EDiceResult> callback, Game.BattleRole role, CheckDiceData defDice, 
        EDiceResult fixedResult = EDiceResult.None, PseudorandomDiceResultData pseudorandomDiceData = null)
    {
        
    }
}
