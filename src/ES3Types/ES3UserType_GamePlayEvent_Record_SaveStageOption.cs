/*
 * Stores a SaveStageOption with Easy Save 3 as a stage name, a list of BaseOption entries and
 * _baseKey. WriteObject sends each value under its field name, ReadObject assigns fields by
 * matching those names, and any name it does not recognise is skipped. A matching array serializer
 * wraps this type's static Instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"StageName", "TriggerOpts", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Record_SaveStageOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_SaveStageOption() : base(typeof(GamePlayEvent.Record.SaveStageOption))
		{ 
			Instance = this; 
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Record.SaveStageOption)obj;
			
			writer.WriteProperty("StageName", instance.StageName, ES3Type_string.Instance);
			// The serializer for List<BaseOption> is fetched from ES3TypeMgr on each call, and
			// that serializer handles how the list's elements are stored.
			writer.WriteProperty("TriggerOpts", instance.TriggerOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Record.SaveStageOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "StageName":
						instance.StageName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "TriggerOpts":
						// The type argument alone selects the list serializer on read, the
						// counterpart of the explicit lookup done in WriteObject.
						instance.TriggerOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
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
			// The new object comes from the parameterless constructor, so TriggerOpts keeps its
			// default whenever the data has no TriggerOpts entry.
			var instance = new GamePlayEvent.Record.SaveStageOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Record_SaveStageOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_SaveStageOptionArray() : base(typeof(GamePlayEvent.Record.SaveStageOption[]), ES3UserType_GamePlayEvent_Record_SaveStageOption.Instance)
		{
			Instance = this;
		}
	}
}
