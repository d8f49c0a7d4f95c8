/*
 * Maps RoleDynamicDataCheck to five named Easy Save 3 properties, with an array type after it. The
 * properties are a GamePlayEvent.TargetData target, a key and value pair of strings, a
 * MOD.ECompareType enum and the _key string. Writing sends each field through a fixed ES3Type.
 * Reading looks each one up by name, so extra or missing properties do not stop a load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Target", "DynamicDataKey", "DynamicDataValue", "Type", "_key"})]
	public class ES3UserType_RoleDynamicDataCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RoleDynamicDataCheck() : base(typeof(global::RoleDynamicDataCheck)){ Instance = this; priority = 1;}
		
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::RoleDynamicDataCheck)obj;
			
			writer.WriteProperty("Target", instance.Target, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("DynamicDataKey", instance.DynamicDataKey, ES3Type_string.Instance);
			// DynamicDataValue is stored as a string whatever it holds. Nothing here converts it
			// or checks it against DynamicDataKey.
			writer.WriteProperty("DynamicDataValue", instance.DynamicDataValue, ES3Type_string.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			// _key is accessed directly on the instance, unlike fields that are written with
			// WritePrivateField.
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::RoleDynamicDataCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target":
						instance.Target = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "DynamicDataKey":
						instance.DynamicDataKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "DynamicDataValue":
						instance.DynamicDataValue = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Type":
						// The concrete enum type MOD.ECompareType comes from the generic argument,
						// because ES3Type_enum is shared by all enums.
						instance.Type = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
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
			var instance = new global::RoleDynamicDataCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}

        

    
	}


	public class ES3UserType_RoleDynamicDataCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_RoleDynamicDataCheckArray() : base(typeof(global::RoleDynamicDataCheck[]), ES3UserType_RoleDynamicDataCheck.Instance)
		{
			Instance = this;
		}
	}
}
