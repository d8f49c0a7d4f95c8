/*
 * An Easy Save 3 serializer for MOD.WakeCrazyTraitOption. It writes Count as an int and SourceKey
 * as a string under those names, reads them back by name, and the array type reuses it for each
 * element.
 */
using System;
using UnityEngine;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] {"Count", "SourceKey"})]
	public class ES3UserType_MOD_WakeCrazyTraitOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_WakeCrazyTraitOption() : base(typeof(MOD.WakeCrazyTraitOption)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.WakeCrazyTraitOption)obj;
			
			// The keys written here must match the case labels in ReadObject. Otherwise the value
			// is skipped on read.
			writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.WakeCrazyTraitOption)obj;
			// Example: stored data holding "Count" and an unknown "Extra" key sets Count and skips
			// Extra. SourceKey keeps whatever value the instance already had.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Count":
						instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Builds the instance with the parameterless constructor and fills it through the
			// overload above. Fields absent from the data therefore stay at what that constructor
			// leaves.
			var instance = new MOD.WakeCrazyTraitOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_WakeCrazyTraitOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes the current value of ES3UserType_MOD_WakeCrazyTraitOption.Instance, which is null
		/// if that class has not been constructed yet.
		/// </summary>
		public ES3UserType_MOD_WakeCrazyTraitOptionArray() : base(typeof(MOD.WakeCrazyTraitOption[]), ES3UserType_MOD_WakeCrazyTraitOption.Instance)
		{
			Instance = this;
		}
	}
}
