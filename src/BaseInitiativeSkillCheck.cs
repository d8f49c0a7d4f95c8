/*
 * Base condition for initiative skills: subclasses override IsReach to test a battle role, and Key
 * gives each instance the text of its hash code, fixed on first read.
 */
using UnityEngine;

public class BaseInitiativeSkillCheck: MOD_ES3Data
{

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
            _baseKey = GetHashCode().ToString();
        }
        return _baseKey;
    }

    public virtual bool IsReach(Game.BattleRole role)
    {
        return false;
    }

}
