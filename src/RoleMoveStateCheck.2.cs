/*
 * Plain serializable fields, read and written directly by its Easy Save handler.
 */
using GamePlayEvent;
using System;
using UnityEngine;

[Serializable]
public class RoleMoveStateCheck
{
    public TargetData Target_Node;
    public ERoleMoveType MoveType;
    public bool IsExit;

    public string _key; 
}
