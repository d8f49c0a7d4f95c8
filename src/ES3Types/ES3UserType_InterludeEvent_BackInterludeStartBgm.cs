/*
 * Saves and loads InterludeEvent.BackInterludeStartBgm with Easy Save 3, whose only stored entry
 * is the _baseKey string. No array handler is declared for this type.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's code stripping from removing this class.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_baseKey")]
	public class ES3UserType_InterludeEvent_BackInterludeStartBgm : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_InterludeEvent_BackInterludeStartBgm() : base(typeof(InterludeEvent.BackInterludeStartBgm)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (InterludeEvent.BackInterludeStartBgm)obj;
			
			// _baseKey is accessible here, so it is written directly with the string handler.
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (InterludeEvent.BackInterludeStartBgm)obj;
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
            // A new instance keeps its constructor value for _baseKey if the data has no such
            // entry.
            var instance = new InterludeEvent.BackInterludeStartBgm();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
