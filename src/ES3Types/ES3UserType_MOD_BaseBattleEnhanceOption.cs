/*
 * Lets Easy Save write and read MOD.BaseBattleEnhanceOption, saving only its SourceKey string.
 * Reading checks each name in the stream, assigns SourceKey when it is found and skips every other
 * entry, so extra fields in the data are tolerated. Loading creates the object with its
 * parameterless constructor first. The array handler wraps this one for BaseBattleEnhanceOption[].
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
/// <summary>
/// Preserve marks the class so that Unity's code stripping keeps it in builds.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] { "SourceKey" })]
public class ES3UserType_MOD_BaseBattleEnhanceOption : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_BaseBattleEnhanceOption() : base(typeof(MOD.BaseBattleEnhanceOption))
	{
		Instance = this;
		priority = 1;
	}

	
	protected override void WriteObject(object obj, ES3Writer writer)
	{
		var instance = (MOD.BaseBattleEnhanceOption)obj;
		writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		var instance = (MOD.BaseBattleEnhanceOption)obj;
		foreach(var propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				case "SourceKey":
					instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
					break;
				default:
					reader.Skip();
					break;
			}
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new MOD.BaseBattleEnhanceOption();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_MOD_BaseBattleEnhanceOptionArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_BaseBattleEnhanceOptionArray() : base(typeof(MOD.BaseBattleEnhanceOption[]), ES3UserType_MOD_BaseBattleEnhanceOption.Instance)
	{
		Instance = this;
	}
}
}
