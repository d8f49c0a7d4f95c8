/*
 * Lets Easy Save write and read MOD.AI.NpcAI as five named properties: two lists and three
 * booleans. WriteObject fetches the handler for each list from ES3TypeMgr by list type on every
 * call. ReadObject calls Read without a handler and leaves type resolution to the reader. Loading
 * creates an NpcAI with its parameterless constructor, then assigns each property found in the
 * stream. The array handler reuses this handler's Instance for NpcAI[].
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] { "CommonActions", "FixedOrderAction", "RandomAction", "ReserveAfterSelect", "Strategys" })]
public class ES3UserType_MOD_AI_NpcAI : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_AI_NpcAI() : base(typeof(MOD.AI.NpcAI))
	{
		Instance = this;
		priority = 1;
	}

	
	protected override void WriteObject(object obj, ES3Writer writer)
	{
		var instance = (MOD.AI.NpcAI)obj;
		writer.WriteProperty("CommonActions", instance.CommonActions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.AI.NpcActionData>)));
		writer.WriteProperty("FixedOrderAction", instance.FixedOrderAction, ES3Type_bool.Instance);
		writer.WriteProperty("RandomAction", instance.RandomAction, ES3Type_bool.Instance);
		writer.WriteProperty("ReserveAfterSelect", instance.ReserveAfterSelect, ES3Type_bool.Instance);
		writer.WriteProperty("Strategys", instance.Strategys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.AI.NpcAI.StrategyData>)));
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		var instance = (MOD.AI.NpcAI)obj;
		foreach(var propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				case "CommonActions":
					// No handler is passed here, so the reader resolves one for
					// List<NpcActionData>. The list that is read replaces, by assignment, any list
					// the object already held.
					instance.CommonActions = reader.Read<System.Collections.Generic.List<MOD.AI.NpcActionData>>();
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
				case "Strategys":
					instance.Strategys = reader.Read<System.Collections.Generic.List<MOD.AI.NpcAI.StrategyData>>();
					break;
				default:
					reader.Skip();
					break;
			}
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new MOD.AI.NpcAI();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_MOD_AI_NpcAIArray : ES3ArrayType
{
	public static ES3Type Instance;

	/// <summary>
	/// This takes ES3UserType_MOD_AI_NpcAI.Instance as it stands when the constructor runs. If the
	/// NpcAI handler has not been created yet, the base receives null as the element handler.
	/// </summary>
	public ES3UserType_MOD_AI_NpcAIArray() : base(typeof(MOD.AI.NpcAI[]), ES3UserType_MOD_AI_NpcAI.Instance)
	{
		Instance = this;
	}
}
}
