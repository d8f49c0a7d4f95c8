/*
 * Plain serializable fields. The Easy Save handler assigns them directly, so they must stay
 * public.
 */
using GamePlayEvent;
using MOD;
using System;
using UnityEngine;

[Serializable]
public class RoleProfessionCheck
{
    public TargetData Target;
    public NameToIdList Occupations;
    public bool IsExit;

    public string _key; 
}
