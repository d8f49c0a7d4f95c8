/*
 * Marker attribute carrying an IsWrite flag that defaults to false.
 */
using System;
using UnityEngine;

public class ObsoleteReadAttribute : Attribute
{
    public bool IsWrite;
    public ObsoleteReadAttribute()
    {
        IsWrite = false;
    }
}
