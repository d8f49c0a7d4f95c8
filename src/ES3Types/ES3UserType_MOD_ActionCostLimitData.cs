/*
 * Lets Easy Save write and read MOD.ActionCostLimitData as two ints, ActionCost and LimitCount,
 * and a list of BaseBranchCheck from the global namespace. Only these three properties are written
 * and only these three are matched on read; any other name in the stream is skipped. Loading
 * builds a new object with its parameterless constructor before filling it. The array handler
 * wraps this one for ActionCostLimitData[].
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] { "ActionCost", "LimitCount", "NoCostChecks", "_key" })]
public class ES3UserType_MOD_ActionCostLimitData : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_ActionCostLimitData() : base(typeof(MOD.ActionCostLimitData))
	{
		Instance = this;
		priority = 1;
	}

	
	protected override void WriteObject(object obj, ES3Writer writer)
	{
		var instance = (MOD.ActionCostLimitData)obj;
		writer.WriteProperty("ActionCost", instance.ActionCost, ES3Type_int.Instance);
		writer.WriteProperty("LimitCount", instance.LimitCount, ES3Type_int.Instance);
		// The handler for List<BaseBranchCheck> is fetched from ES3TypeMgr on each write. On read,
		// no handler is passed and the reader resolves one from the list type.
		writer.WriteProperty("NoCostChecks", instance.NoCostChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::BaseBranchCheck>)));
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		var instance = (MOD.ActionCostLimitData)obj;
		foreach(var propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				case "ActionCost":
					instance.ActionCost = reader.Read<System.Int32>(ES3Type_int.Instance);
					break;
				case "LimitCount":
					instance.LimitCount = reader.Read<System.Int32>(ES3Type_int.Instance);
					break;
				case "NoCostChecks":
					instance.NoCostChecks = reader.Read<System.Collections.Generic.List<global::BaseBranchCheck>>();
					break;
				default:
					reader.Skip();
					break;
			}
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new MOD.ActionCostLimitData();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_MOD_ActionCostLimitDataArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_ActionCostLimitDataArray() : base(typeof(MOD.ActionCostLimitData[]), ES3UserType_MOD_ActionCostLimitData.Instance)
	{
		Instance = this;
	}
}
}
