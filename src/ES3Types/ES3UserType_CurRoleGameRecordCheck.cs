/*
 * Converts CurRoleGameRecordCheck to and from Easy Save 3 data as four properties: a RecordKey
 * string, a State of the nested EState enum, a float Value and the _key string. WriteObject writes
 * all four in that order. ReadObject accepts them in any order and ignores unknown names. The
 * factory overload first creates an instance with the parameterless constructor. The array
 * converter needs the element converter to have been constructed, since it reads that type's
 * static Instance.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"RecordKey","State","Value","_key"})]
	public class ES3UserType_CurRoleGameRecordCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_CurRoleGameRecordCheck() : base(typeof(global::CurRoleGameRecordCheck)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::CurRoleGameRecordCheck)obj;
			
			writer.WriteProperty("RecordKey", instance.RecordKey, ES3Type_string.Instance);
			writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
			writer.WriteProperty("Value", instance.Value, ES3Type_float.Instance);
			// _key is stored as its own string property next to RecordKey, so each is restored
			// independently of the other.
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::CurRoleGameRecordCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RecordKey":
						instance.RecordKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "State":
						// State is written through the shared enum converter and restored as
						// CurRoleGameRecordCheck.EState by naming that type here.
						instance.State = reader.Read<global::CurRoleGameRecordCheck.EState>(ES3Type_enum.Instance);
						break;
					case "Value":
						instance.Value = reader.Read<System.Single>(ES3Type_float.Instance);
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
			var instance = new global::CurRoleGameRecordCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_CurRoleGameRecordCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_CurRoleGameRecordCheckArray() : base(typeof(global::CurRoleGameRecordCheck[]), ES3UserType_CurRoleGameRecordCheck.Instance)
		{
			Instance = this;
		}
	}
}
