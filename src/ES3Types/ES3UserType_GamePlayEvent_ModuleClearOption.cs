/*
 * Serializes GamePlayEvent.ModuleClearOption for Easy Save 3 as seven named properties. Strings
 * and the enum use built-in serializers, and the two localization fields share the
 * LocalizationKeyData serializer. ClearText uses the ClearTextData serializer, and Opts uses the
 * serializer ES3TypeMgr supplies for List<BaseOption>. Those nested serializers are reached
 * through their static Instance fields, so they need to exist before any save or load. Reading
 * fills fields by name and skips names it does not know.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "EndingKey", "Localization_Name", "Localization_Des", "ClearText", "ClearMode", "Opts", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_ModuleClearOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_ModuleClearOption() : base(typeof(GamePlayEvent.ModuleClearOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GamePlayEvent.ModuleClearOption)obj;
			
			writer.WriteProperty("EndingKey", instance.EndingKey, ES3Type_string.Instance);
			writer.WriteProperty("Localization_Name", instance.Localization_Name, ES3UserType_LocalizationKeyData.Instance);
			// Both localization fields go through the same serializer, so a change to the
			// LocalizationKeyData format affects each of them.
			writer.WriteProperty("Localization_Des", instance.Localization_Des, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("ClearText", instance.ClearText, ES3UserType_ClearTextData.Instance);
			// ClearMode is written through the general enum serializer. The concrete
			// EModuleClearMode type is given only on read, as the generic argument.
			writer.WriteProperty("ClearMode", instance.ClearMode, ES3Type_enum.Instance);
			writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GamePlayEvent.ModuleClearOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "EndingKey":
						instance.EndingKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Localization_Name":
						instance.Localization_Name = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Localization_Des":
						instance.Localization_Des = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "ClearText":
						instance.ClearText = reader.Read<global::ClearTextData>(ES3UserType_ClearTextData.Instance);
						break;
					case "ClearMode":
						instance.ClearMode = reader.Read<global::EModuleClearMode>(ES3Type_enum.Instance);
						break;
					case "Opts":
						// Read without an explicit serializer, unlike the explicit lookup used on
						// write.
						instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// An unmatched name is skipped, so older data that still holds a property
						// no longer listed here loads without error.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::GamePlayEvent.ModuleClearOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_ModuleClearOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_ModuleClearOptionArray() : base(typeof(global::GamePlayEvent.ModuleClearOption[]), ES3UserType_GamePlayEvent_ModuleClearOption.Instance)
		{
			Instance = this;
		}
	}
}
