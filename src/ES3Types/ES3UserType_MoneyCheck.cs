/*
 * An Easy Save 3 serializer for the global MoneyCheck type, covering four fields. Target_Role is
 * handed to the GamePlayEvent TargetData serializer, Type uses the enum serializer, TatgetGold is
 * a float and _key is a string. Reading matches each stored key and assigns the field, onto either
 * a supplied instance or a new one.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Target_Role", "Type", "TatgetGold", "_key"})]
	public class ES3UserType_MoneyCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MoneyCheck() : base(typeof(global::MoneyCheck)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MoneyCheck)obj;
			
			// Writing Target_Role needs ES3UserType_GamePlayEvent_TargetData.Instance to be set
			// already.
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			// "TatgetGold" is the stored key as spelled. The value is written and read through the
			// same float serializer, so it comes back as a System.Single.
			writer.WriteProperty("TatgetGold", instance.TatgetGold, ES3Type_float.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MoneyCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Type":
						// The enum serializer returns the nested MoneyCheck.EType because of the
						// generic argument given here.
						instance.Type = reader.Read<global::MoneyCheck.EType>(ES3Type_enum.Instance);
						break;
					case "TatgetGold":
						instance.TatgetGold = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unknown keys are skipped. Known keys missing from the data leave the
					// instance's own values in place.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MoneyCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MoneyCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Wraps ES3UserType_MoneyCheck.Instance as the element serializer, which is null if that
		/// class was not constructed first.
		/// </summary>
		public ES3UserType_MoneyCheckArray() : base(typeof(global::MoneyCheck[]), ES3UserType_MoneyCheck.Instance)
		{
			Instance = this;
		}
	}
}
