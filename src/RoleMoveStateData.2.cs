/*
 * Plain serializable fields, saved and loaded by ES3UserType_RoleMoveStateData.
 */
using GamePlayEvent;
using System;
using UnityEngine;

[Serializable]
public class RoleMoveStateData
{
    public ERoleMoveType MoveType;
    public string Anim;    
    public SoundPlayData MoveSound;
}
