/*
 * Holds one record enum, saved by ES3UserType_RolePerformanceRecordData.
 */
using GamePlayEvent;
using System;
using UnityEngine;

[Serializable]
public class RolePerformanceRecordData
{
    public MOD.ERecord DialogNoLookHero;
}
