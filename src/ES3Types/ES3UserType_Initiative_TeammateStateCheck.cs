/*
 * Serializes Initiative_TeammateStateCheck for Easy Save 3 as an int Id plus the private _baseKey.
 * The reader assigns whichever of these names it finds and skips the rest. The one-argument
 * ReadObject creates a new instance before filling it.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Id and the inherited _baseKey are saved.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Id", "_baseKey")]
	public class ES3UserType_Initiative_TeammateStateCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Initiative_TeammateStateCheck() : base(typeof(Initiative_TeammateStateCheck)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (Initiative_TeammateStateCheck)obj;
			
			// The int handler is used here, and the same handler is used when Id is read back.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WritePrivateField("_baseKey", instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (Initiative_TeammateStateCheck)obj;
			// When loading into an existing object, any name absent from the data leaves that
			// field as it was.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						reader.SetPrivateField("_baseKey", reader.Read<System.String>(), instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // Relies on a parameterless constructor to supply defaults for missing entries.
            var instance = new Initiative_TeammateStateCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Initiative_TeammateStateCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element handler's Instance must be non-null when this runs.
		/// </summary>
		public ES3UserType_Initiative_TeammateStateCheckArray() : base(typeof(Initiative_TeammateStateCheck[]), ES3UserType_Initiative_TeammateStateCheck.Instance)
		{
			Instance = this;
		}
	}
}
