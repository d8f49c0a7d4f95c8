/*
 * Mirrors the six bind lists of TextParserConfig as one savable object. It also supplies the two
 * reflection helpers the bind types use to save and restore their object by type name.
 * CheckDataCanSaveName decides whether a type's name may be stored, and GetChildTypeObj turns a
 * stored name back into a new object.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Game.TextParser;
using Sirenix.OdinInspector;
using UnityEngine;

public class TextParserSaveData : MOD_ES3Data
{
    [TabGroup("文本识别")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<TextParserConfig.TextParserBindData> TextParsers = new List<TextParserConfig.TextParserBindData>();

    [TabGroup("命令行")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<TextParserConfig.CommandBindData> Commands = new List<TextParserConfig.CommandBindData>();


    [TabGroup("范围命令行")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<TextParserConfig.RangeCommandBindData> RangeCommands = new List<TextParserConfig.RangeCommandBindData>();

    [TabGroup("检测")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<TextParserConfig.CheckCommandBindData> CheckCommands =
        new List<TextParserConfig.CheckCommandBindData>();

    [TabGroup("参数")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<TextParserConfig.ParamCommandBindData> ParamCommands =
        new List<TextParserConfig.ParamCommandBindData>();

   
    [TabGroup("关键字")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<TextParserConfig.KeywordCommandBindData> KeywordCommands =
        new List<TextParserConfig.KeywordCommandBindData>();


    /// <summary>
    /// Takes the first child type in the list whose simple Name equals childTypeName, so namespaces
    /// are ignored and the earliest match wins when two types share a name.
    /// Activator.CreateInstance needs a public parameterless constructor and throws without one. A
    /// created object that is not a T yields null from the as-cast, the same result as no match.
    /// </summary>
    public static T GetChildTypeObj<T>(Type baseType, string childTypeName) where T : MOD_ES3Data
    {
        var cmdList = Mod_TypeReflectionManager.GetAllChildTypes(baseType, false);
        object cmdObj = null;
        for (int i = 0; i < cmdList.Count; i++)
        {
            var type = cmdList[i];
            if (type.Name == childTypeName)
            {
                cmdObj = Activator.CreateInstance(type);
                break;
            }
        }

        if (cmdObj != null)
        {
            return cmdObj as T;
        }

        return default;
    }


    public static bool CheckDataCanSaveName(Type saveType)
    {
        // True only when every public instance field carries ES3NonSerializable; the first field
        // without it returns false, and a type with no public instance fields passes.
        var objTargetFields = saveType.GetFields(BindingFlags.Instance | BindingFlags.Public);
        foreach (var fieldInfo in objTargetFields)
        {
            var attr = fieldInfo.GetCustomAttribute<ES3NonSerializableAttribute>();
            if (attr == null)
            {
                return false;
            }
        }

        return true;
    }
}
