/*
 * Saves and loads MOD.Buff_BuffChangeOption through ES3 as six named properties, including two
 * enums and a nested BuffTargetAdditionalData value. WriteObject writes each by name with a fixed
 * serializer. The filling ReadObject assigns matching names in any order and skips unknown ones,
 * and the creating ReadObject fills a new instance. The array type captures this serializer's
 * Instance when constructed.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"ChangeType", "BuffId", "TargetType", "TargetAddData", "IsSelf", "SourceKey"})]
	public class ES3UserType_MOD_Buff_BuffChangeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BuffChangeOption() : base(typeof(MOD.Buff_BuffChangeOption))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_BuffChangeOption)obj;
			
			writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			// The nested value is written by ES3UserType_MOD_BuffTargetAdditionalData.Instance,
			// which is read at call time, so that serializer must be constructed before any write
			// or read here.
			writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
			writer.WriteProperty("IsSelf", instance.IsSelf, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_BuffChangeOption)obj;
			// Example: data with only BuffId = 3 sets BuffId and leaves the other five fields as
			// they were.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ChangeType":
						instance.ChangeType = reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
						break;
					case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TargetType":
						// The target enum is nested in MOD.BaseBuffOption; the type argument
						// selects it for the shared enum serializer.
						instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
						break;
					case "TargetAddData":
						// Uses the same serializer as the write above so the nested value
						// round-trips.
						instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
						break;
					case "IsSelf":
						instance.IsSelf = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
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
			var instance = new MOD.Buff_BuffChangeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

    public class ES3UserType_MOD_Buff_BuffChangeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BuffChangeOptionArray() : base(typeof(MOD.Buff_BuffChangeOption[]), ES3UserType_MOD_Buff_BuffChangeOption.Instance)
		{
			Instance = this;
		}
	}
}
