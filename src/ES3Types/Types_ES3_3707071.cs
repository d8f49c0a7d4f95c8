/*
 * Stores RoleModelHideInitiativeOption as Id, Round and _baseKey, and adds an array type for it.
 * Id and Round go through ES3Type_int. _baseKey goes through WritePrivateField and
 * SetPrivateField, with the same field name used on both sides.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	/// <summary>
	/// Easy Save 3 type for RoleModelHideInitiativeOption. The inherited _baseKey is private, so it
	/// is written and read here by field name.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Id", "Round", "_baseKey"})]
	public class ES3UserType_RoleModelHideInitiativeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RoleModelHideInitiativeOption() : base(typeof(global::RoleModelHideInitiativeOption)){ Instance = this; priority = 1;}
		
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::RoleModelHideInitiativeOption)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("Round", instance.Round, ES3Type_int.Instance);
			// The field is found by its name string, so if the field on the class is renamed this
			// name no longer matches it.
			writer.WritePrivateField("_baseKey", instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::RoleModelHideInitiativeOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Round":
						instance.Round = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						// The string is read without an ES3Type, leaving the reader to resolve it,
						// and is then stored into the field by name. Here the property name and
						// the field name are the same string.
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
			// A field whose property is absent keeps the value set by the parameterless
			// constructor.
			var instance = new global::RoleModelHideInitiativeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}

        

    
	}


	public class ES3UserType_RoleModelHideInitiativeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_RoleModelHideInitiativeOptionArray() : base(typeof(global::RoleModelHideInitiativeOption[]), ES3UserType_RoleModelHideInitiativeOption.Instance)
		{
			Instance = this;
		}
	}
}
