/*
 * Saves and loads GameHallData objects for Easy Save 3. Most fields are nested records, so
 * WriteObject hands each one to that record type's serializer through its static Instance, and the
 * list fields get their serializers from the type manager. Reading either fills a supplied object
 * or, through the one-argument ReadObject, builds a new GameHallData and fills that. Keys are
 * matched by name, so the order in which fields are written has no effect on loading.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using ES3Internal;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"IsInModule", "SpacePoint", "RoleSave", "EditorSave", "HallMythicalData", "EventRecords", "HallModule", "HallLibrary", "PartnerData", "TutorialRecord", "RuleModuleClueDatas", "RoleGameRecords", "RecordData"})]
	public class ES3UserType_GameHallData : ES3ObjectType
	{
		// The constructor assigns this field, and the array serializer below captures it as its
		// element type when that serializer is built.
		public static ES3Type Instance;

		public ES3UserType_GameHallData() : base(typeof(GameHallData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GameHallData)obj;
			writer.WriteProperty("IsInModule", instance.IsInModule, ES3Type_bool.Instance);
			writer.WriteProperty("SpacePoint", instance.SpacePoint, ES3Type_int.Instance);
			// RoleSave and EditorSave share the RoleSaveData serializer but are stored under
			// separate keys, so on load each one fills only its own field.
			writer.WriteProperty("RoleSave", instance.RoleSave, ES3UserType_RoleSaveData.Instance);
			writer.WriteProperty("EditorSave", instance.EditorSave, ES3UserType_RoleSaveData.Instance);
			writer.WriteProperty("HallMythicalData", instance.HallMythicalData, ES3UserType_MythicalData.Instance);
			// The list serializers are looked up from the type manager by closed generic type,
			// with one lookup per call.
			writer.WriteProperty("EventRecords", instance.EventRecords, ES3TypeMgr.GetES3Type(typeof(List<MapRecordValue>)));
			writer.WriteProperty("HallModule", instance.HallModule, ES3UserType_HallModuleData.Instance);
			writer.WriteProperty("HallLibrary", instance.HallLibrary, ES3UserType_HallLibraryData.Instance);
			writer.WriteProperty("PartnerData", instance.PartnerData, ES3UserType_HallPartnerData.Instance);
			writer.WriteProperty("TutorialRecord", instance.TutorialRecord, ES3UserType_TutorialRecordData.Instance);
			writer.WriteProperty("RuleModuleClueDatas", instance.RuleModuleClueDatas, ES3TypeMgr.GetES3Type(typeof(List<RuleModuleClueRecord>)));
			writer.WriteProperty("RoleGameRecords", instance.RoleGameRecords, ES3TypeMgr.GetES3Type(typeof(List<RoleGameRecordData>)));
			writer.WriteProperty("RecordData", instance.RecordData, ES3UserType_GameRecordData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GameHallData)obj;
			// Each assignment replaces whatever the object held. A key missing from the save
			// leaves that field unchanged, which for a fresh object means its constructor default.
			foreach(string key in reader.Properties)
			{
				switch(key)
				{
					
					case "IsInModule":
						instance.IsInModule = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SpacePoint":
						instance.SpacePoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "RoleSave":
						instance.RoleSave = reader.Read<RoleSaveData>(ES3UserType_RoleSaveData.Instance);
						break;
					case "EditorSave":
						instance.EditorSave = reader.Read<RoleSaveData>(ES3UserType_RoleSaveData.Instance);
						break;
					case "HallMythicalData":
						instance.HallMythicalData = reader.Read<MythicalData>(ES3UserType_MythicalData.Instance);
						break;
					case "EventRecords":
						// The reader resolves the List<MapRecordValue> serializer from the type
						// argument, which matches the type the writer looked up.
						instance.EventRecords = reader.Read<System.Collections.Generic.List<MapRecordValue>>();
						break;
					case "HallModule":
						instance.HallModule = reader.Read<HallModuleData>(ES3UserType_HallModuleData.Instance);
						break;
					case "HallLibrary":
						instance.HallLibrary = reader.Read<HallLibraryData>(ES3UserType_HallLibraryData.Instance);
						break;
					case "PartnerData":
						instance.PartnerData = reader.Read<HallPartnerData>(ES3UserType_HallPartnerData.Instance);
						break;
					case "TutorialRecord":
						instance.TutorialRecord = reader.Read<TutorialRecordData>(ES3UserType_TutorialRecordData.Instance);
						break;
					case "RuleModuleClueDatas":
						instance.RuleModuleClueDatas = reader.Read<System.Collections.Generic.List<MOD.RuleModuleClueRecord>>();
						break;
					case "RoleGameRecords":
						instance.RoleGameRecords = reader.Read<System.Collections.Generic.List<MOD.RoleGameRecordData>>();
						break;
					case "RecordData":
						instance.RecordData = reader.Read<GameRecordData>(ES3UserType_GameRecordData.Instance);
						break;
					default:
						// Unrecognised keys are skipped so their values do not throw the loop out
						// of step.
						reader.Skip();
						break;
				}
			}
		}

		// Builds a GameHallData with its parameterless constructor, then reuses the two-argument
		// overload so both paths share one key table.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GameHallData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>Handles saving and loading of arrays.</summary>
	public class ES3UserType_GameHallDataArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_GameHallData.Instance at construction, so the value passed is null
		/// unless the element serializer was created first.
		/// </summary>
		public ES3UserType_GameHallDataArray() : base(typeof(GameHallData[]), ES3UserType_GameHallData.Instance)
		{
			Instance = this;
		}
	}
}
