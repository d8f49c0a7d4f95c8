/*
 * Converts CommonDamageExtraData to and from Easy Save 3 data as four named properties: two
 * VariableData<int> counters and two lists of MOD.AdditionalDamageData. On write, the ES3Type for
 * each generic type is looked up through ES3TypeMgr at the moment of the call. On read, only the
 * generic argument is passed and the reader resolves the type. Reading matches stored names to
 * fields in any order, and the factory overload builds a new object before handing it to the
 * filling overload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"StrickBackCount","PursueAttackCount","AdditionalDamageDatas","AdditionalGetDamageDatas"})]
	public class ES3UserType_CommonDamageExtraData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_CommonDamageExtraData() : base(typeof(global::CommonDamageExtraData)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::CommonDamageExtraData)obj;
			
			writer.WriteProperty("StrickBackCount", instance.StrickBackCount, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::VariableData<System.Int32>)));
			writer.WriteProperty("PursueAttackCount", instance.PursueAttackCount, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::VariableData<System.Int32>)));
			// Both damage lists share the same List<MOD.AdditionalDamageData> lookup, so changing
			// either field's element type means changing its matching Read<> below as well.
			writer.WriteProperty("AdditionalDamageDatas", instance.AdditionalDamageDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.AdditionalDamageData>)));
			writer.WriteProperty("AdditionalGetDamageDatas", instance.AdditionalGetDamageDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.AdditionalDamageData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::CommonDamageExtraData)obj;
			// Property order in the data does not matter, since each name is dispatched on its
			// own; a repeated name would overwrite the value assigned earlier.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "StrickBackCount":
						instance.StrickBackCount = reader.Read<global::VariableData<System.Int32>>();
						break;
					case "PursueAttackCount":
						instance.PursueAttackCount = reader.Read<global::VariableData<System.Int32>>();
						break;
					case "AdditionalDamageDatas":
						instance.AdditionalDamageDatas = reader.Read<System.Collections.Generic.List<MOD.AdditionalDamageData>>();
						break;
					case "AdditionalGetDamageDatas":
						instance.AdditionalGetDamageDatas = reader.Read<System.Collections.Generic.List<MOD.AdditionalDamageData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Returns an object built with CommonDamageExtraData's parameterless constructor; any
		// property missing from the data keeps the value that constructor gave it.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::CommonDamageExtraData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_CommonDamageExtraDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Wraps the element converter for CommonDamageExtraData[].
		/// ES3UserType_CommonDamageExtraData.Instance is read here, so it is still null if the
		/// element type has not been constructed yet.
		/// </summary>
		public ES3UserType_CommonDamageExtraDataArray() : base(typeof(global::CommonDamageExtraData[]), ES3UserType_CommonDamageExtraData.Instance)
		{
			Instance = this;
		}
	}
}
