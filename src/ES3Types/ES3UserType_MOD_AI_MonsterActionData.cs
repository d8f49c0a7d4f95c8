/*
 * Lets Easy Save write and read MOD.AI.MonsterActionData as two named properties: Type as an enum
 * and PreferData through the RolePreferSelectData handler. Writing always emits both properties in
 * the same order. Reading follows whatever property names the stream holds, so the order in the
 * data does not matter. The array handler wraps the element handler for MonsterActionData[].
 */
using System;
using UnityEngine;
using ES3Internal;
using MOD.AI;

namespace ES3Types
{
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] { "Type", "PreferData" })]
public class ES3UserType_MOD_AI_MonsterActionData : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_AI_MonsterActionData() : base(typeof(MOD.AI.MonsterActionData))
	{
		Instance = this;
		priority = 1;
	}

	
	protected override void WriteObject(object obj, ES3Writer writer)
	{
		var instance = (MOD.AI.MonsterActionData)obj;
		writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
		writer.WriteProperty("PreferData", instance.PreferData, ES3UserType_MOD_AI_RolePreferSelectData.Instance);
	}

	// Fills an existing object. A name the switch does not know is skipped, and a property missing
	// from the data leaves that field unchanged.
	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		var instance = (MOD.AI.MonsterActionData)obj;
		foreach(var propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				case "Type":
					instance.Type = reader.Read<MOD.AI.EBattleAIActionType>(ES3Type_enum.Instance);
					break;
				case "PreferData":
					instance.PreferData = reader.Read<MOD.AI.RolePreferSelectData>(ES3UserType_MOD_AI_RolePreferSelectData.Instance);
					break;
				default:
					reader.Skip();
					break;
			}
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new MOD.AI.MonsterActionData();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_MOD_AI_MonsterActionDataArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_AI_MonsterActionDataArray() : base(typeof(MOD.AI.MonsterActionData[]), ES3UserType_MOD_AI_MonsterActionData.Instance)
	{
		Instance = this;
	}
}
}
