/*
 * Saves and loads Partner_ModuleEndingCheck objects with Easy Save as two string properties,
 * ModuleEnding and _key, and adds an array handler for them. WriteObject writes both in a fixed
 * order. The two-argument ReadObject fills an existing instance by matching each stored name. The
 * one-argument overload builds a new instance with the parameterless constructor and passes it to
 * the two-argument overload.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"ModuleEnding", "_key"})]
	public class ES3UserType_Partner_ModuleEndingCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Partner_ModuleEndingCheck() : base(typeof(Partner_ModuleEndingCheck))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (Partner_ModuleEndingCheck)obj;
			writer.WriteProperty("ModuleEnding", instance.ModuleEnding, ES3Type_string.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (Partner_ModuleEndingCheck)obj;
			// Stored properties are visited in file order, so the order they were written in does
			// not matter when reading. A name missing from the data leaves that field at its
			// constructed value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "ModuleEnding":
						instance.ModuleEnding = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skipping an unknown name consumes its value, so the reader lines up with the
					// next stored property.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new Partner_ModuleEndingCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Partner_ModuleEndingCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element handler's Instance is read when this constructor runs, so it must already
		/// exist; otherwise null is passed as the element type.
		/// </summary>
		public ES3UserType_Partner_ModuleEndingCheckArray() : base(typeof(Partner_ModuleEndingCheck[]), ES3UserType_Partner_ModuleEndingCheck.Instance)
		{
			Instance = this;
		}
	}
}
