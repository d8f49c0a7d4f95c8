/*
 * Lets Easy Save 3 persist InterludeEvent.RecordCheck as two named properties, the enum type and
 * the string TarKey. Reading walks the stored property names in whatever order the data holds
 * them. A missing name leaves that field at its constructor value, and an unrecognised one is
 * skipped. The companion array class handles RecordCheck[] by wrapping the element serializer.
 */
using System;
using ES3Types;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("type", "TarKey")]
	public class ES3UserType_InterludeEvent_RecordCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_InterludeEvent_RecordCheck() : base(typeof(InterludeEvent.RecordCheck)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.RecordCheck)obj;
			
			// The enum goes through the shared ES3Type_enum serializer; reading it back needs the
			// nested EType as the generic argument so the stored value is turned into that enum.
			writer.WriteProperty("type", instance.type, ES3Type_enum.Instance);
			writer.WriteProperty("TarKey", instance.TarKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.RecordCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "type":
						instance.type = reader.Read<InterludeEvent.RecordCheck.EType>(ES3Type_enum.Instance);
						break;
					case "TarKey":
						instance.TarKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new InterludeEvent.RecordCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_InterludeEvent_RecordCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_RecordCheckArray() : base(typeof(InterludeEvent.RecordCheck[]), ES3UserType_InterludeEvent_RecordCheck.Instance)
		{
			Instance = this;
		}
	}
}
