/*
 * Persists GamePlayEvent.LeaveEventOption through Easy Save 3 by writing and reading a single
 * _baseKey string property. Reading loops over all property names in the data, assigns _baseKey
 * when it appears and skips the rest.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "_baseKey" })]
	public class ES3UserType_GamePlayEvent_LeaveEventOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_LeaveEventOption() : base(typeof(GamePlayEvent.LeaveEventOption))
		{
			// Instance is set here so the array serializer and other callers can reach this
			// object. Before this constructor runs, it is null.
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GamePlayEvent.LeaveEventOption)obj;
			
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GamePlayEvent.LeaveEventOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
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
			var instance = new global::GamePlayEvent.LeaveEventOption();
			// Creation and filling are split so the same filler can also populate an object that
			// already exists.
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_LeaveEventOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_LeaveEventOptionArray() : base(typeof(global::GamePlayEvent.LeaveEventOption[]), ES3UserType_GamePlayEvent_LeaveEventOption.Instance)
		{
			Instance = this;
		}
	}
}
