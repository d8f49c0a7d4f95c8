/*
 * Easy Save 3 serializer for ChooseRole_BuffCheck and its arrays. Public fields are written and
 * read directly. The private _baseKey is handled by name through the writer's and reader's
 * private-field calls. Loading constructs an empty instance and applies each recognised property
 * in stored order.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"BuffId", "CheckBuffType", "BuffType", "BuffEffectType", "IsExist", "_baseKey"})]
	public class ES3UserType_ChooseRole_BuffCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_ChooseRole_BuffCheck() : base(typeof(global::ChooseRole_BuffCheck)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::ChooseRole_BuffCheck)obj;
			
			// These five fields and the inherited key are written. Nothing else is stored or read.
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
			writer.WriteProperty("CheckBuffType", instance.CheckBuffType, ES3Type_bool.Instance);
			writer.WriteProperty("BuffType", instance.BuffType, ES3Type_enum.Instance);
			writer.WriteProperty("BuffEffectType", instance.BuffEffectType, ES3Type_enum.Instance);
			writer.WriteProperty("IsExist", instance.IsExist, ES3Type_bool.Instance);
			// _baseKey is not reachable as a member here, so the writer is given the field name
			// and the whole instance.
			writer.WritePrivateField("_baseKey", instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::ChooseRole_BuffCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CheckBuffType":
						instance.CheckBuffType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "BuffType":
						// BuffType and BuffEffectType both go through the shared enum serializer,
						// with MOD.EBuffType and MOD.EBuffEffectType naming the concrete types.
						instance.BuffType = reader.Read<MOD.EBuffType>(ES3Type_enum.Instance);
						break;
					case "BuffEffectType":
						instance.BuffEffectType = reader.Read<MOD.EBuffEffectType>(ES3Type_enum.Instance);
						break;
					case "IsExist":
						instance.IsExist = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						// The string is read without an explicit ES3Type and then stored in the
						// private field by name on this instance.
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
			var instance = new global::ChooseRole_BuffCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_ChooseRole_BuffCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The array serializer takes the element serializer's Instance, which must be set before
		/// this constructor runs.
		/// </summary>
		public ES3UserType_ChooseRole_BuffCheckArray() : base(typeof(global::ChooseRole_BuffCheck[]), ES3UserType_ChooseRole_BuffCheck.Instance)
		{
			Instance = this;
		}
	}
}
