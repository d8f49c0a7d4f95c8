/*
 * Pairs a Type with a name string and a label string.
 */
using System;
using UnityEngine;


/// <summary>
/// 类型反射数据结构
/// </summary>
public class TypeReflectData
{
    public Type ThisType;
    public string TypeName;
    public string LableName;
}
