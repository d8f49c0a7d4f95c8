/*
 * Lets Easy Save write and read MOD.AI.RolePreferSelectData, the nested record that the
 * MonsterActionData, MonsterBaseActionData and NpcActionData handlers pass to this handler's
 * static Instance. It saves two enums, a list of ints and two ints under fixed names. Those
 * handlers fetch Instance when they save or load, so this constructor must have run before any of
 * them handles its PreferData. The array handler wraps this one for RolePreferSelectData[].
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ES3Internal;
using MOD.AI;

namespace ES3Types
{
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] { "Type", "Ids", "BuffId", "BuffType", "Priority" })]
public class ES3UserType_MOD_AI_RolePreferSelectData : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_AI_RolePreferSelectData() : base(typeof(MOD.AI.RolePreferSelectData))
	{
		Instance = this;
		priority = 1;
	}

	
	protected override void WriteObject(object obj, ES3Writer writer)
	{
		var instance = (MOD.AI.RolePreferSelectData)obj;
		writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
		// The List<int> handler is fetched from ES3TypeMgr on every write instead of being cached.
		writer.WriteProperty("Ids", instance.Ids, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
		writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
		writer.WriteProperty("BuffType", instance.BuffType, ES3Type_enum.Instance);
		writer.WriteProperty("Priority", instance.Priority, ES3Type_int.Instance);
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		var instance = (MOD.AI.RolePreferSelectData)obj;
		foreach(var propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				case "Type":
					// Both enum fields use the shared ES3Type_enum handler, and the target enum
					// type is supplied as the generic argument of Read.
					instance.Type = reader.Read<MOD.AI.EActionPreferType>(ES3Type_enum.Instance);
					break;
				case "Ids":
					instance.Ids = reader.Read<System.Collections.Generic.List<System.Int32>>();
					break;
				case "BuffId":
					instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
					break;
				case "BuffType":
					instance.BuffType = reader.Read<MOD.AI.EActionPreferBuffType>(ES3Type_enum.Instance);
					break;
				case "Priority":
					instance.Priority = reader.Read<System.Int32>(ES3Type_int.Instance);
					break;
				default:
					reader.Skip();
					break;
			}
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new MOD.AI.RolePreferSelectData();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_MOD_AI_RolePreferSelectDataArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_AI_RolePreferSelectDataArray() : base(typeof(MOD.AI.RolePreferSelectData[]), ES3UserType_MOD_AI_RolePreferSelectData.Instance)
	{
		Instance = this;
	}
}
}
