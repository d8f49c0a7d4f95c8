/*
 * Saves and loads GamePlayEvent.ModuleGamePlay.ChangeRuleModuleActionPoint via Easy Save 3 as four
 * named properties: an enum, an int, a bool and the string key. The writer emits them in a fixed
 * order with built-in serializers. The filling reader matches each name in the data to a field
 * regardless of order.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "ChangeType", "ChangeValue", "ChangeMaxValue", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_ModuleGamePlay_ChangeRuleModuleActionPoint : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_ModuleGamePlay_ChangeRuleModuleActionPoint() : base(typeof(GamePlayEvent.ModuleGamePlay.ChangeRuleModuleActionPoint))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GamePlayEvent.ModuleGamePlay.ChangeRuleModuleActionPoint)obj;
			
			// The enum is stored through ES3Type_enum. Its concrete type, MOD.ECalculationType, is
			// supplied by the generic argument when reading.
			writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
			writer.WriteProperty("ChangeValue", instance.ChangeValue, ES3Type_int.Instance);
			writer.WriteProperty("ChangeMaxValue", instance.ChangeMaxValue, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GamePlayEvent.ModuleGamePlay.ChangeRuleModuleActionPoint)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ChangeType":
						instance.ChangeType = reader.Read<MOD.ECalculationType>(ES3Type_enum.Instance);
						break;
					case "ChangeValue":
						instance.ChangeValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ChangeMaxValue":
						// ChangeMaxValue is stored as a bool on both sides, so its write and read
						// serializers must keep matching.
						instance.ChangeMaxValue = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Builds the object with its parameterless constructor and calls the filler.
			// Properties missing from the data leave the constructor's values in place.
			var instance = new global::GamePlayEvent.ModuleGamePlay.ChangeRuleModuleActionPoint();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_ModuleGamePlay_ChangeRuleModuleActionPointArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_ModuleGamePlay_ChangeRuleModuleActionPointArray() : base(typeof(global::GamePlayEvent.ModuleGamePlay.ChangeRuleModuleActionPoint[]), ES3UserType_GamePlayEvent_ModuleGamePlay_ChangeRuleModuleActionPoint.Instance)
		{
			Instance = this;
		}
	}
}
