/*
 * Easy Save 3 serializer for CombatRecord and its arrays. WriteObject stores two strings, two int
 * lists and four enums under fixed names. ReadObject<T>(reader) creates an empty CombatRecord and
 * passes it to ReadObject<T>(reader, obj), which loops over the stored names and assigns the ones
 * it knows. The array type builds on the element serializer's static Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"ModuleKey", "Enemies", "Members", "FightResult", "BeginLifeState", "EndLifeState", "RecordType", "Key"})]
	public class ES3UserType_CombatRecord : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_CombatRecord() : base(typeof(global::CombatRecord)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::CombatRecord)obj;
			
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			// Enemies and Members are both List<int>. Their serializer is looked up from
			// ES3TypeMgr by type, not taken from a static Instance.
			writer.WriteProperty("Enemies", instance.Enemies, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("Members", instance.Members, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("FightResult", instance.FightResult, ES3Type_enum.Instance);
			// BeginLifeState and EndLifeState share the ELifeState enum but are stored under
			// separate names, so each loads independently.
			writer.WriteProperty("BeginLifeState", instance.BeginLifeState, ES3Type_enum.Instance);
			writer.WriteProperty("EndLifeState", instance.EndLifeState, ES3Type_enum.Instance);
			writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
			// Key and ModuleKey are separate strings, and each one is read back under its own
			// name.
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::CombatRecord)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Enemies":
						// The list read from storage replaces the field, so a list set by the
						// constructor is discarded when the property is present.
						instance.Enemies = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "Members":
						instance.Members = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "FightResult":
						instance.FightResult = reader.Read<Game.EFightResult>(ES3Type_enum.Instance);
						break;
					case "BeginLifeState":
						instance.BeginLifeState = reader.Read<global::ELifeState>(ES3Type_enum.Instance);
						break;
					case "EndLifeState":
						instance.EndLifeState = reader.Read<global::ELifeState>(ES3Type_enum.Instance);
						break;
					case "RecordType":
						// RecordType is read as global::EGameRecordType, which is a different enum
						// from the GamePlayEvent.Record.ERecordType used by ShopRecordCheck.
						instance.RecordType = reader.Read<global::EGameRecordType>(ES3Type_enum.Instance);
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Values absent from the stored data, including either list, stay as this constructor
			// leaves them.
			var instance = new global::CombatRecord();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_CombatRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_CombatRecord.Instance must already be set when this array serializer is
		/// constructed.
		/// </summary>
		public ES3UserType_CombatRecordArray() : base(typeof(global::CombatRecord[]), ES3UserType_CombatRecord.Instance)
		{
			Instance = this;
		}
	}
}
