/*
 * Lets Easy Save write and read MOD.AI.NpcAI.StrategyData, the element type of the list NpcAI
 * saves as Strategys. It is saved as a string Key, a list of NpcActionData and three booleans.
 * Writing emits the five properties in the order of the attribute list, and reading assigns each
 * known name it meets and skips the rest. The array handler reuses this handler's Instance for
 * StrategyData[].
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ES3Internal;
using MOD.AI;

namespace ES3Types
{
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] { "Key", "Actions", "FixedOrderAction", "RandomAction", "ReserveAfterSelect" })]
public class ES3UserType_MOD_AI_StrategyData : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_AI_StrategyData() : base(typeof(MOD.AI.NpcAI.StrategyData))
	{
		Instance = this;
		priority = 1;
	}

	
	protected override void WriteObject(object obj, ES3Writer writer)
	{
		var instance = (MOD.AI.NpcAI.StrategyData)obj;
		writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
		writer.WriteProperty("Actions", instance.Actions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.AI.NpcActionData>)));
		writer.WriteProperty("FixedOrderAction", instance.FixedOrderAction, ES3Type_bool.Instance);
		writer.WriteProperty("RandomAction", instance.RandomAction, ES3Type_bool.Instance);
		writer.WriteProperty("ReserveAfterSelect", instance.ReserveAfterSelect, ES3Type_bool.Instance);
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		var instance = (MOD.AI.NpcAI.StrategyData)obj;
		foreach(var propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				case "Key":
					instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
					break;
				case "Actions":
					// Read is called without a handler, so the reader resolves one for
					// List<NpcActionData>. The writer fetches its handler for the same list type
					// from ES3TypeMgr, and the two must agree for the data to round-trip.
					instance.Actions = reader.Read<System.Collections.Generic.List<MOD.AI.NpcActionData>>();
					break;
				case "FixedOrderAction":
					instance.FixedOrderAction = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "RandomAction":
					instance.RandomAction = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "ReserveAfterSelect":
					instance.ReserveAfterSelect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				default:
					reader.Skip();
					break;
			}
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		// Builds the nested class with its parameterless constructor before filling it, so fields
		// missing from the data keep their default values.
		var instance = new MOD.AI.NpcAI.StrategyData();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_MOD_AI_StrategyDataArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_AI_StrategyDataArray() : base(typeof(MOD.AI.NpcAI.StrategyData[]), ES3UserType_MOD_AI_StrategyData.Instance)
	{
		Instance = this;
	}
}
}
