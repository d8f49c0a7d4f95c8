/*
 * Converts Initiative_TriggerRoleConceptTraitOption to and from Easy Save 3 data made of an int Id
 * and the private _baseKey. WriteObject emits both entries by name. The two-argument ReadObject
 * sets the matching fields on a given object. The one-argument form supplies a fresh object, and
 * the array handler wraps this element handler.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Persists the int Id and the inherited _baseKey. A missing key leaves the default of the new
	/// instance.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Id", "_baseKey")]
	public class ES3UserType_Initiative_TriggerRoleConceptTraitOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Initiative_TriggerRoleConceptTraitOption() : base(typeof(Initiative_TriggerRoleConceptTraitOption)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (Initiative_TriggerRoleConceptTraitOption)obj;
			
			// Id is written with the int handler, and the read case below uses the matching int
			// handler.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WritePrivateField("_baseKey", instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (Initiative_TriggerRoleConceptTraitOption)obj;
			// A name that appears more than once is assigned each time, so the last value wins.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						// _baseKey is private, so it is set by name through the reader.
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
            var instance = new Initiative_TriggerRoleConceptTraitOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Initiative_TriggerRoleConceptTraitOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element handler's Instance at construction, so that handler must be built
		/// first.
		/// </summary>
		public ES3UserType_Initiative_TriggerRoleConceptTraitOptionArray() : base(typeof(Initiative_TriggerRoleConceptTraitOption[]), ES3UserType_Initiative_TriggerRoleConceptTraitOption.Instance)
		{
			Instance = this;
		}
	}
}
