/*
 * Saves and loads MOD.Buff_AICheck objects for Easy Save, storing only the AIKey string under the
 * property name "AIKey". Writing emits that one property; reading creates a new object, assigns
 * AIKey when its name appears and skips any other name.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "AIKey" })]
	public class ES3UserType_MOD_Buff_AICheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Priority is set to 1, and the constructor stores itself in Instance, which the array
		// type below reads at construction.
		public ES3UserType_MOD_Buff_AICheck() : base(typeof(MOD.Buff_AICheck)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.Buff_AICheck)obj;
			
			writer.WriteProperty("AIKey", instance.AIKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.Buff_AICheck)obj;
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "AIKey":
						instance.AIKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_AICheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_AICheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_AICheckArray() : base(typeof(MOD.Buff_AICheck[]), ES3UserType_MOD_Buff_AICheck.Instance)
		{
			Instance = this;
		}
	}
}
