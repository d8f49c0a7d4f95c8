/*
 * Serializes InterludeEvent.SanCheckOption for Easy Save 3, storing SuccessValue, FailValue and
 * _baseKey as strings under those exact names. The names are the only link between writing and
 * reading. Renaming a case label or a WriteProperty key without the other would send that value to
 * the default branch, where it is skipped. Constructing the element type sets its static Instance,
 * which the array type then picks up for SanCheckOption[].
 */
using System;
using ES3Types;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("SuccessValue", "FailValue", "_baseKey")]
	public class ES3UserType_InterludeEvent_SanCheckOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_InterludeEvent_SanCheckOption() : base(typeof(InterludeEvent.SanCheckOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.SanCheckOption)obj;
			
			writer.WriteProperty("SuccessValue", instance.SuccessValue, ES3Type_string.Instance);
			writer.WriteProperty("FailValue", instance.FailValue, ES3Type_string.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.SanCheckOption)obj;
			// Each iteration consumes exactly one property: a matching case reads its value and
			// the default skips it, so the reader stays aligned with the next name.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SuccessValue":
						instance.SuccessValue = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "FailValue":
						instance.FailValue = reader.Read<System.String>(ES3Type_string.Instance);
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
			var instance = new InterludeEvent.SanCheckOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_InterludeEvent_SanCheckOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_SanCheckOptionArray() : base(typeof(InterludeEvent.SanCheckOption[]), ES3UserType_InterludeEvent_SanCheckOption.Instance)
		{
			Instance = this;
		}
	}
}
