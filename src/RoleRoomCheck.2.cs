/*
 * Plain serializable fields, assigned directly by ES3UserType_RoleRoomCheck on load.
 */
using GamePlayEvent;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RoleRoomCheck
{ 
    public TargetData Target;
    public List<string> RoomKeys;
    public bool IsExit;

    public string _key;  
}
