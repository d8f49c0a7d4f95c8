/*
 * Saves and loads an EnterRTEPlayerModActivityList event through Easy Save 3, carrying only its
 * _baseKey string, and adds a serializer for arrays of it. The constructor stores itself in a
 * static field, and the array serializer reads that field. WriteObject emits one named property.
 * Of the two ReadObject overloads, one fills an existing object and the other builds a new one and
 * then fills it.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"_baseKey"})]
	public class ES3UserType_GamePlayEvent_RTE_EnterRTEPlayerModActivityList : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_RTE_EnterRTEPlayerModActivityList() : base(typeof(GamePlayEvent.RTE.EnterRTEPlayerModActivityList))
		{ 
			Instance = this; 
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.RTE.EnterRTEPlayerModActivityList)obj;
			
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.RTE.EnterRTEPlayerModActivityList)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unknown property names are skipped instead of raising an error, so data
						// that holds extra fields still loads.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.RTE.EnterRTEPlayerModActivityList();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_RTE_EnterRTEPlayerModActivityListArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_RTE_EnterRTEPlayerModActivityListArray() : base(typeof(GamePlayEvent.RTE.EnterRTEPlayerModActivityList[]), ES3UserType_GamePlayEvent_RTE_EnterRTEPlayerModActivityList.Instance)
		{
			Instance = this;
		}
	}
}
