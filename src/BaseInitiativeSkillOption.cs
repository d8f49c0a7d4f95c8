/*
 * Base for initiative skill actions. Callers go through Enter, which uses IsRunning to refuse a
 * second start while the overridable Run is in progress, and clears the flag when Run finishes or
 * throws. GetTargets turns a target-type setting into a list of roles drawn from the hero team.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;

using UnityEngine;

public class BaseInitiativeSkillOption : MOD_ES3Data
{
    /// <summary>
    /// Runtime-only guard, excluded from ES3 saving, so a loaded option does not start out marked
    /// as running.
    /// </summary>
    [ES3NonSerializable]
    public bool IsRunning;


    private string _baseKey;

    public string Key
    {
        get
        {
            return GetKey();
        }
    }

    public string GetKey()
    {
        if (string.IsNullOrEmpty(_baseKey))
        {
            // Computed once and kept, so Key returns the same text on every later call.
            _baseKey = GetHashCode().ToString();
        }
        return _baseKey;
    }

    public virtual async Task Run(Game.BattleRole role)
    {
    }

    public virtual async Task Enter(Game.BattleRole role)
    {
        // A second Enter while Run is still awaiting returns at once instead of starting Run again
        // alongside it.
        if (IsRunning)
        {
            return;
        }

        IsRunning = true;

        try
        {
            await Run(role);
            IsRunning = false;
        }
        catch (Exception exc)
        {
            // Exceptions are logged by message only and swallowed, so callers of Enter never see
            // them.
            Debug.LogError(exc.Message);
            IsRunning = false;
        }
    }

    public List<Game.BattleRole> GetTargets(Game.BattleRole self, EInitiativeSkillTargetType type)
    {
        List<Game.BattleRole> result = new List<BattleRole>();

        var teammateList = BattleHelper.GetHeroTeamRoleList();

        // Any other target type gives an empty list.
        switch (type)
        {
            case EInitiativeSkillTargetType.Self:
                result.Add(self);
                break;
            case EInitiativeSkillTargetType.AllAlly:
                for (int i = 0; i < teammateList.Count; i++)
                {
                    result.Add(teammateList[i]);
                }
                break;
            case EInitiativeSkillTargetType.AllAllyExceptSelf:
                for (int i = 0; i < teammateList.Count; i++)
                {
                    if (teammateList[i] != self)
                    {
                        result.Add(teammateList[i]);
                    }
                }
                break;
        }

        return result;
    }
}
