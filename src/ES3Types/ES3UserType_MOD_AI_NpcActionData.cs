/*
 * Lets Easy Save write and read MOD.AI.NpcActionData as ten named properties: five booleans, a
 * string, three ints and a nested RolePreferSelectData. Writing follows the order of the attribute
 * list, but reading is driven by the names in the stream, so entries can come in any order and
 * unknown names are skipped. PreferData goes through the RolePreferSelectData handler's static
 * Instance, which must exist before any save or load runs. An array handler wraps this one for
 * NpcActionData[].
 */
using System;
using UnityEngine;
using ES3Internal;
using MOD.AI;

namespace ES3Types
{
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] { "IsMonster", "IsMagic", "IsItemUsage", "IsThrowItem", "Name", "Id", "RandomUseItem", "ItemId", "ItemConfigIndex", "PreferData" })]
public class ES3UserType_MOD_AI_NpcActionData : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_AI_NpcActionData() : base(typeof(MOD.AI.NpcActionData))
	{
		Instance = this;
		priority = 1;
	}

	
	protected override void WriteObject(object obj, ES3Writer writer)
	{
		var instance = (MOD.AI.NpcActionData)obj;
		writer.WriteProperty("IsMonster", instance.IsMonster, ES3Type_bool.Instance);
		writer.WriteProperty("IsMagic", instance.IsMagic, ES3Type_bool.Instance);
		writer.WriteProperty("IsItemUsage", instance.IsItemUsage, ES3Type_bool.Instance);
		writer.WriteProperty("IsThrowItem", instance.IsThrowItem, ES3Type_bool.Instance);
		// The string is passed to the string handler exactly as the field holds it, null included,
		// and it is read back through the same handler.
		writer.WriteProperty("Name", instance.Name, ES3Type_string.Instance);
		writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
		writer.WriteProperty("RandomUseItem", instance.RandomUseItem, ES3Type_bool.Instance);
		writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
		writer.WriteProperty("ItemConfigIndex", instance.ItemConfigIndex, ES3Type_int.Instance);
		writer.WriteProperty("PreferData", instance.PreferData, ES3UserType_MOD_AI_RolePreferSelectData.Instance);
	}

	// If a name appears twice in the stream, the switch assigns it twice and the later value wins.
	// If a name is missing, that field stays as it was.
	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		var instance = (MOD.AI.NpcActionData)obj;
		foreach(var propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				case "IsMonster":
					instance.IsMonster = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "IsMagic":
					instance.IsMagic = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "IsItemUsage":
					instance.IsItemUsage = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "IsThrowItem":
					instance.IsThrowItem = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "Name":
					instance.Name = reader.Read<System.String>(ES3Type_string.Instance);
					break;
				case "Id":
					instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
					break;
				case "RandomUseItem":
					instance.RandomUseItem = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "ItemId":
					instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
					break;
				case "ItemConfigIndex":
					instance.ItemConfigIndex = reader.Read<System.Int32>(ES3Type_int.Instance);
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
		// A property missing from older save data keeps the value NpcActionData's constructor
		// gives it, because only the names found in the stream are assigned.
		var instance = new MOD.AI.NpcActionData();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_MOD_AI_NpcActionDataArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_AI_NpcActionDataArray() : base(typeof(MOD.AI.NpcActionData[]), ES3UserType_MOD_AI_NpcActionData.Instance)
	{
		Instance = this;
	}
}
}
