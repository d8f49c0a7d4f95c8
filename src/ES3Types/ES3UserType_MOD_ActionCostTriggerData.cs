/*
 * Lets Easy Save write and read MOD.ActionCostTriggerData as a string Key and two int counters,
 * AccumulateActionCost and TriggeredCount. Each value is saved as a named property, so reading
 * needs no fixed order and ignores names it does not recognise. A property missing from the data
 * leaves its field at the value set by the parameterless constructor. The array handler reuses
 * this one's Instance for ActionCostTriggerData[].
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] { "Key", "AccumulateActionCost", "TriggeredCount" })]
public class ES3UserType_MOD_ActionCostTriggerData : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_ActionCostTriggerData() : base(typeof(MOD.ActionCostTriggerData))
	{
		Instance = this;
		priority = 1;
	}

	
	protected override void WriteObject(object obj, ES3Writer writer)
	{
		var instance = (MOD.ActionCostTriggerData)obj;
		writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
		writer.WriteProperty("AccumulateActionCost", instance.AccumulateActionCost, ES3Type_int.Instance);
		writer.WriteProperty("TriggeredCount", instance.TriggeredCount, ES3Type_int.Instance);
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		var instance = (MOD.ActionCostTriggerData)obj;
		foreach(var propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				case "Key":
					instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
					break;
				case "AccumulateActionCost":
					instance.AccumulateActionCost = reader.Read<System.Int32>(ES3Type_int.Instance);
					break;
				case "TriggeredCount":
					instance.TriggeredCount = reader.Read<System.Int32>(ES3Type_int.Instance);
					break;
				default:
					reader.Skip();
					break;
			}
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new MOD.ActionCostTriggerData();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_MOD_ActionCostTriggerDataArray : ES3ArrayType
{
	public static ES3Type Instance;

	/// <summary>
	/// Passes ES3UserType_MOD_ActionCostTriggerData.Instance as it stands when this constructor
	/// runs, so the element handler must be constructed first.
	/// </summary>
	public ES3UserType_MOD_ActionCostTriggerDataArray() : base(typeof(MOD.ActionCostTriggerData[]), ES3UserType_MOD_ActionCostTriggerData.Instance)
	{
		Instance = this;
	}
}
}
