/*
 * Persists a SaveTaskChainOption in Easy Save 3 as its taskList and _baseKey. The list holds
 * nested TaskData items, and its serializer is resolved through ES3TypeMgr. Reading fills fields
 * by name and skips unknown ones. The array serializer takes this type's Instance as the
 * serializer for its elements.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"taskList", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Record_SaveTaskChainOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_SaveTaskChainOption() : base(typeof(GamePlayEvent.Record.SaveTaskChainOption))
		{ 
			Instance = this; 
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Record.SaveTaskChainOption)obj;
			
			// The list's element type is the TaskData nested in SaveTaskChainOption, so ES3TypeMgr
			// must be able to build a serializer for that element type.
			writer.WriteProperty("taskList", instance.taskList, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.Record.SaveTaskChainOption.TaskData>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Record.SaveTaskChainOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "taskList":
						// Assigning replaces the whole list rather than merging into a list the
						// object may already hold.
						instance.taskList = reader.Read<System.Collections.Generic.List<GamePlayEvent.Record.SaveTaskChainOption.TaskData>>();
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
			var instance = new GamePlayEvent.Record.SaveTaskChainOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Record_SaveTaskChainOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_SaveTaskChainOptionArray() : base(typeof(GamePlayEvent.Record.SaveTaskChainOption[]), ES3UserType_GamePlayEvent_Record_SaveTaskChainOption.Instance)
		{
			Instance = this;
		}
	}
}
