/*
 * Serializable record that pairs a string key with a float value and an integer count.
 */
using System;
using MOD;
using UnityEngine;
using Game;

[Serializable]
public class MapRecordValue : MOD_ES3Data
{
    public string Key;
    public float Value;
    public int Count;
}
