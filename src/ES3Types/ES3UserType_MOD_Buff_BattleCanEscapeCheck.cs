/*
 * Saves and loads MOD.Buff_BattleCanEscapeCheck through ES3 as a single int property named Id,
 * with an array type built on the element serializer. Reading walks the property names present in
 * the data, so a missing Id leaves the field at whatever a new instance starts with, and any other
 * name is skipped.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Id"})]
	public class ES3UserType_MOD_Buff_BattleCanEscapeCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BattleCanEscapeCheck() : base(typeof(MOD.Buff_BattleCanEscapeCheck))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_BattleCanEscapeCheck)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_BattleCanEscapeCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Builds the object with its parameterless constructor and fills it through the overload
		// above, so both read paths assign fields the same way.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_BattleCanEscapeCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

    public class ES3UserType_MOD_Buff_BattleCanEscapeCheckArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BattleCanEscapeCheckArray() : base(typeof(MOD.Buff_BattleCanEscapeCheck[]), ES3UserType_MOD_Buff_BattleCanEscapeCheck.Instance)
		{
			Instance = this;
		}
	}
}
