/*
 * Saves and loads a WorldRecord component through ES3. Four members, the map and battle root
 * Transforms, the hero model and the current trigger node, are written by reference. The stage,
 * rooms, module data, record sign, NPC names and screen effects are written by value, using their
 * own user types or list serializers looked up in ES3TypeMgr. ReadComponent assigns stored keys
 * onto an existing WorldRecord by name and skips unknown keys.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"MapRoot", "BattleRoot", "HeroModel", "CurrentTriggerNode", "CurrentStage", "TransitStorageRoom", "Rooms", "ModuleData", "RecordSign", "NpcNameDatas", "ScreenEffects", "serializationData"})]
	public class ES3UserType_WorldRecord : ES3ComponentType
	{
		public static ES3Type Instance;

		public ES3UserType_WorldRecord() : base(typeof(WorldRecord))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (WorldRecord)obj;
			
			// WritePropertyByRef stores a reference rather than the object's contents. On the read
			// side, these four are decoded with the Transform type and the two entity user types.
			writer.WritePropertyByRef("MapRoot", instance.MapRoot);
			writer.WritePropertyByRef("BattleRoot", instance.BattleRoot);
			writer.WritePropertyByRef("HeroModel", instance.HeroModel);
			writer.WritePropertyByRef("CurrentTriggerNode", instance.CurrentTriggerNode);
			// From here on, values are written by value, so their contents are nested inside this
			// record's data. Each one depends on the static Instance of the named user type, or on
			// the list type lookup, being available.
			writer.WriteProperty("CurrentStage", instance.CurrentStage, ES3UserType_MOD_Pack_Stage.Instance);
			writer.WriteProperty("TransitStorageRoom", instance.TransitStorageRoom, ES3UserType_BattleRoom.Instance);
			writer.WriteProperty("Rooms", instance.Rooms, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BattleRoom>)));
			writer.WriteProperty("ModuleData", instance.ModuleData, ES3UserType_BaseSheetData.Instance);
			writer.WriteProperty("RecordSign", instance.RecordSign, ES3UserType_RecordSignConfig.Instance);
			writer.WriteProperty("NpcNameDatas", instance.NpcNameDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<NpcNameData>)));
			writer.WriteProperty("ScreenEffects", instance.ScreenEffects, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BaseVolumeScreenEffect>)));
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (WorldRecord)obj;
			// Keys not found in the data leave the component's current values, and a list read
			// here replaces the existing list.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "MapRoot":
						instance.MapRoot = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
						break;
					case "BattleRoot":
						instance.BattleRoot = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
						break;
					case "HeroModel":
						instance.HeroModel = reader.Read<global::MOD_Entity_Hero>(ES3UserType_MOD_Entity_Hero.Instance);
						break;
					case "CurrentTriggerNode":
						instance.CurrentTriggerNode = reader.Read<global::MOD_Entity_BaseUnit>(ES3UserType_MOD_Entity_BaseUnit.Instance);
						break;
					case "CurrentStage":
						instance.CurrentStage = reader.Read<global::MOD_Pack_Stage>(ES3UserType_MOD_Pack_Stage.Instance);
						break;
					case "TransitStorageRoom":
						instance.TransitStorageRoom = reader.Read<MOD.BattleRoom>(ES3UserType_BattleRoom.Instance);
						break;
					case "Rooms":
						instance.Rooms = reader.Read<System.Collections.Generic.List<BattleRoom>>();
						break;
					case "ModuleData":
						instance.ModuleData = reader.Read<global::BaseSheetData>(ES3UserType_BaseSheetData.Instance);
						break;
					case "RecordSign":
						instance.RecordSign = reader.Read<global::RecordSignConfig>(ES3UserType_RecordSignConfig.Instance);
						break;
					case "NpcNameDatas":
						instance.NpcNameDatas = reader.Read<System.Collections.Generic.List<NpcNameData>>();
						break;
					case "ScreenEffects":
						instance.ScreenEffects = reader.Read<System.Collections.Generic.List<global::BaseVolumeScreenEffect>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3UserType_WorldRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes ES3UserType_WorldRecord.Instance as the element serializer at construction, so the
		/// WorldRecord type must be built first.
		/// </summary>
		public ES3UserType_WorldRecordArray() : base(typeof(WorldRecord[]), ES3UserType_WorldRecord.Instance)
		{
			Instance = this;
		}
	}
}
