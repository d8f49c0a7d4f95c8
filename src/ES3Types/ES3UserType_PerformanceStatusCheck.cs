/*
 * Saves and loads PerformanceStatusCheck objects with Easy Save as EventKey, NpcKey, State and
 * _key, and adds an array handler whose elements go through this handler. WriteObject writes the
 * three strings with the string handler and State with the generic enum handler. ReadObject
 * matches stored names back to fields, and its one-argument overload creates the instance before
 * filling it.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"EventKey", "NpcKey", "State", "_key"})]
	public class ES3UserType_PerformanceStatusCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_PerformanceStatusCheck() : base(typeof(PerformanceStatusCheck))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (PerformanceStatusCheck)obj;
			writer.WriteProperty("EventKey", instance.EventKey, ES3Type_string.Instance);
			writer.WriteProperty("NpcKey", instance.NpcKey, ES3Type_string.Instance);
			// State goes through the shared enum handler rather than a handler specific to
			// PerformanceStatusCheck.EState.
			writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (PerformanceStatusCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "EventKey":
						instance.EventKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "NpcKey":
						instance.NpcKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "State":
						// The generic argument tells the enum handler which enum to rebuild.
						// Stored data that does not fit EState fails inside the reader, not here.
						instance.State = reader.Read<PerformanceStatusCheck.EState>(ES3Type_enum.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Names that no case matches, for example ones left from older data, are
						// skipped rather than stopping the read.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new PerformanceStatusCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_PerformanceStatusCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_PerformanceStatusCheck.Instance must be set before this runs, because its
		/// current value is passed to the base constructor.
		/// </summary>
		public ES3UserType_PerformanceStatusCheckArray() : base(typeof(PerformanceStatusCheck[]), ES3UserType_PerformanceStatusCheck.Instance)
		{
			Instance = this;
		}
	}
}
