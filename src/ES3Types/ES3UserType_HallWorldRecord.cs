/*
 * Saves and loads a HallWorldRecord component through Easy Save 3. WriteComponent stores eleven
 * named properties. The two Transforms, the hero and the trigger node are stored as references;
 * the rest are stored as full values through each field's ES3Type. ReadComponent walks the saved
 * property names in their stored order and assigns each match onto the component it is handed, so
 * it fills an existing component rather than creating one. The static Instance set by the
 * constructor is what ES3UserType_HallWorldRecordArray passes to its base as the element
 * serializer.
 */
using System.Collections.Generic;
using UnityEngine;
using MOD;

namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"MapRoot", "BattleRoot", "HeroModel", "CurrentTriggerNode", "CurrentStage", "TransitStorageRoom", "Rooms", "ModuleData", "RecordSign", "NpcNameDatas", "ScreenEffects", "serializationData"})]
	public class ES3UserType_HallWorldRecord : ES3ComponentType {
		public static ES3Type Instance;

		public ES3UserType_HallWorldRecord() : base(typeof(HallWorldRecord))
		{
			// Each construction overwrites Instance, and it stays null until one has been built,
			// so any code that reads it earlier gets null.
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			// The cast throws InvalidCastException if obj is not a HallWorldRecord.
			var instance = (HallWorldRecord)obj;
			
			// The ByRef writes store a reference to the Unity object instead of its fields, so
			// loading links back to an existing object rather than rebuilding it.
			writer.WritePropertyByRef("MapRoot", instance.MapRoot);
			writer.WritePropertyByRef("BattleRoot", instance.BattleRoot);
			writer.WritePropertyByRef("HeroModel", instance.HeroModel);
			writer.WritePropertyByRef("CurrentTriggerNode", instance.CurrentTriggerNode);
			writer.WriteProperty("CurrentStage", instance.CurrentStage, ES3UserType_MOD_Pack_Stage.Instance);
			writer.WriteProperty("TransitStorageRoom", instance.TransitStorageRoom, ES3UserType_BattleRoom.Instance);
			// Lists are written with the ES3Type that the type manager resolves for the closed
			// List type; the matching Read below finds its serializer from the generic argument
			// alone.
			writer.WriteProperty("Rooms", instance.Rooms, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BattleRoom>)));
			writer.WriteProperty("ModuleData", instance.ModuleData, ES3UserType_BaseSheetData.Instance);
			writer.WriteProperty("RecordSign", instance.RecordSign, ES3UserType_RecordSignConfig.Instance);
			writer.WriteProperty("NpcNameDatas", instance.NpcNameDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<NpcNameData>)));
			writer.WriteProperty("ScreenEffects", instance.ScreenEffects, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BaseVolumeScreenEffect>)));
		}

		
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (HallWorldRecord)obj;
			// Properties arrive in the order they were saved, not in this switch's order. A name
			// absent from the save leaves that field as it already was on the component.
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
						instance.HeroModel = reader.Read<MOD_Entity_Hero>(ES3UserType_MOD_Entity_Hero.Instance);
						break;
					case "CurrentTriggerNode":
						instance.CurrentTriggerNode = reader.Read<MOD_Entity_BaseUnit>(ES3UserType_MOD_Entity_BaseUnit.Instance);
						break;
					case "CurrentStage":
						instance.CurrentStage = reader.Read<MOD_Pack_Stage>(ES3UserType_MOD_Pack_Stage.Instance);
						break;
					case "TransitStorageRoom":
						instance.TransitStorageRoom = reader.Read<BattleRoom>(ES3UserType_BattleRoom.Instance);
						break;
					case "Rooms":
						instance.Rooms = reader.Read<System.Collections.Generic.List<BattleRoom>>();
						break;
					case "ModuleData":
						instance.ModuleData = reader.Read<BaseSheetData>(ES3UserType_BaseSheetData.Instance);
						break;
					case "RecordSign":
						instance.RecordSign = reader.Read<RecordSignConfig>(ES3UserType_RecordSignConfig.Instance);
						break;
					case "NpcNameDatas":
						instance.NpcNameDatas = reader.Read<System.Collections.Generic.List<NpcNameData>>();
						break;
					case "ScreenEffects":
						instance.ScreenEffects = reader.Read<System.Collections.Generic.List<BaseVolumeScreenEffect>>();
						break;
					// Skip consumes the unknown value so the next property name is read from the
					// right position.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}

	
	public class ES3UserType_HallWorldRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The base constructor receives ES3UserType_HallWorldRecord.Instance at construction time,
		/// so the element serializer must be constructed first or this array type holds a null
		/// element type.
		/// </summary>
		public ES3UserType_HallWorldRecordArray() : base(typeof(HallWorldRecord[]), ES3UserType_HallWorldRecord.Instance)
		{
			Instance = this;
		}
	}
}
