/*
 * Lets Easy Save 3 store and load Check.NPC.MapPowerCheck and arrays of it. The saved state is an
 * integer Power, a nested Type enum and a _key string. Writing emits them in that order, and
 * reading sets each by its key and skips anything unrecognized.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Power", "Type", "_key")]
	public class ES3UserType_Check_NPC_MapPowerCheck : ES3ObjectType
	{
		/// <summary>
		/// Null until the constructor runs; the array serializer captures its value at its own
		/// construction.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_Check_NPC_MapPowerCheck() : base(typeof(Check.NPC.MapPowerCheck))
		{ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Check.NPC.MapPowerCheck)obj;
			
			writer.WriteProperty("Power", instance.Power, ES3Type_int.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Check.NPC.MapPowerCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Power":
						// Power is read through the int serializer to match how it was written.
						instance.Power = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<Check.NPC.MapPowerCheck.EType>(ES3Type_enum.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A fresh default object is filled by the overload above, then returned to the caller.
			var instance = new Check.NPC.MapPowerCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Check_NPC_MapPowerCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Check_NPC_MapPowerCheckArray() : base(typeof(Check.NPC.MapPowerCheck[]), ES3UserType_Check_NPC_MapPowerCheck.Instance)
		{
			Instance = this;
		}
	}
}
