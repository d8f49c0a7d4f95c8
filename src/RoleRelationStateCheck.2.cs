/*
 * Plain serializable fields, assigned directly by ES3UserType_RoleRelationStateCheck.
 */
using GamePlayEvent;
using System;
using UnityEngine;

[Serializable]
public class RoleRelationStateCheck
{
    public string RoleKey;
    public ERelationState State;
    public bool IsExit;

    public string _key; 
}
