/*
 * Saves and restores a GameWorldRecord component through ES3. The scene objects MapRoot,
 * BattleRoot, HeroModel and CurrentTriggerNode are written as references. The stage, transit room,
 * room list, module data, record sign, NPC names and screen effects are written by value with
 * their own ES3 types. Loading fills a component the caller passes in rather than creating one,
 * matching each stored property by name.
 */
using UnityEngine;
using UnityEngine.Scripting;
using MOD;


#pragma warning disable
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"MapRoot", "BattleRoot", "HeroModel", "CurrentTriggerNode", "CurrentStage", "TransitStorageRoom", "Rooms", "ModuleData", "RecordSign", "NpcNameDatas", "ScreenEffects", "serializationData"})]
	public class ES3UserType_GameWorldRecord : ES3ComponentType
	{
		// Set by the constructor and read by the array type below, so it stays null until this
		// type has been constructed.
		public static ES3Type Instance = null;

		public ES3UserType_GameWorldRecord() : base(typeof(GameWorldRecord))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (GameWorldRecord)obj;
			
			// WritePropertyByRef stores a reference to the object instead of its fields. The
			// matching read cases resolve it through the Transform and entity ES3 types.
			writer.WritePropertyByRef("MapRoot", instance.MapRoot);
			writer.WritePropertyByRef("BattleRoot", instance.BattleRoot);
			writer.WritePropertyByRef("HeroModel", instance.HeroModel);
			writer.WritePropertyByRef("CurrentTriggerNode", instance.CurrentTriggerNode);
			writer.WriteProperty("CurrentStage", instance.CurrentStage, ES3UserType_MOD_Pack_Stage.Instance);
			writer.WriteProperty("TransitStorageRoom", instance.TransitStorageRoom, ES3UserType_BattleRoom.Instance);
			// List types have no cached instance here, so the ES3 type is fetched from the type
			// manager by the full generic list type on each write.
			writer.WriteProperty("Rooms", instance.Rooms, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleRoom>)));
			writer.WriteProperty("ModuleData", instance.ModuleData, ES3UserType_BaseSheetData.Instance);
			writer.WriteProperty("RecordSign", instance.RecordSign, ES3UserType_RecordSignConfig.Instance);
			writer.WriteProperty("NpcNameDatas", instance.NpcNameDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<NpcNameData>)));
			writer.WriteProperty("ScreenEffects", instance.ScreenEffects, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseVolumeScreenEffect>)));
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (GameWorldRecord)obj;
			// The serializationData name listed in the attribute is not written above and has no
			// case here, so if it is present it falls through to Skip.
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
					default:
						// Skip advances past the value of an unmatched name, keeping the reader
						// aligned for the next property.
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_GameWorldRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GameWorldRecordArray() : base(typeof(GameWorldRecord[]), ES3UserType_GameWorldRecord.Instance)
		{
			Instance = this;
		}
	}
}
