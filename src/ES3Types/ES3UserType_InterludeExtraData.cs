/*
 * Saves and restores MOD.InterludeExtraData as three integer properties named Gold, InterludeTime
 * and SpaceTimePoint, each written and read with the built-in int serializer. The read switch
 * matches those names, so the strings in the attribute list, the WriteProperty calls and the cases
 * must stay identical for a value to round-trip.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types {
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Gold", "InterludeTime", "SpaceTimePoint"})]
	public class ES3UserType_MOD_InterludeExtraData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_InterludeExtraData() : base(typeof(MOD.InterludeExtraData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.InterludeExtraData)obj;
			writer.WriteProperty("Gold", instance.Gold, ES3Type_int.Instance);
			writer.WriteProperty("InterludeTime", instance.InterludeTime, ES3Type_int.Instance);
			writer.WriteProperty("SpaceTimePoint", instance.SpaceTimePoint, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.InterludeExtraData)obj;
			// For stored data with Gold and an unknown "Bonus" property, Gold is set, Bonus is
			// skipped, and InterludeTime and SpaceTimePoint keep their defaults.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Gold":
						instance.Gold = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "InterludeTime":
						instance.InterludeTime = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SpaceTimePoint":
						instance.SpaceTimePoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Both read overloads share the switch above, so a new field needs only one added read
			// case.
			var instance = new MOD.InterludeExtraData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_InterludeExtraDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_InterludeExtraDataArray() : base(typeof(MOD.InterludeExtraData[]), ES3UserType_MOD_InterludeExtraData.Instance)
		{
			Instance = this;
		}
	}
}
