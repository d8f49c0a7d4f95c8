/*
 * Easy Save 3 serializer for Check.NPC.ShopRecordCheck and its arrays. It writes four values: two
 * strings (RecordKey and _key) and two enums (RecordType and Type). Reading creates a fresh
 * instance and assigns only the properties whose names it recognises. The array type wraps the
 * element serializer.
 */
using Check;
using Check.NPC;
using GamePlayEvent;
using System;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"RecordKey", "RecordType", "Type", "_key"})]
	public class ES3UserType_Check_NPC_ShopRecordCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_Check_NPC_ShopRecordCheck() : base(typeof(Check.NPC.ShopRecordCheck)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Check.NPC.ShopRecordCheck)obj;
			
			writer.WriteProperty("RecordKey", instance.RecordKey, ES3Type_string.Instance);
			// Both enums share ES3Type_enum.Instance. On read, the concrete enum type comes from
			// the generic argument: GamePlayEvent.Record.ERecordType for RecordType, and the
			// nested ShopRecordCheck.EType for Type.
			writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Check.NPC.ShopRecordCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RecordKey":
						instance.RecordKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RecordType":
						instance.RecordType = reader.Read<GamePlayEvent.Record.ERecordType>(ES3Type_enum.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<Check.NPC.ShopRecordCheck.EType>(ES3Type_enum.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unknown names are skipped rather than rejected, so stored data with extra
					// properties still loads.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A value missing from the stored data keeps whatever this parameterless constructor
			// gives it.
			var instance = new Check.NPC.ShopRecordCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_Check_NPC_ShopRecordCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Check_NPC_ShopRecordCheckArray() : base(typeof(Check.NPC.ShopRecordCheck[]), ES3UserType_Check_NPC_ShopRecordCheck.Instance)
		{
			Instance = this;
		}
	}
}
