/*
 * Serializes BattleRoom through ES3, combining a Vector3, a bool, a nested BaseRoomData, a room
 * entity and lists of entity and data objects. WriteObject writes each field under its key,
 * storing RoomEntity by reference and the rest by value through their own serializers.
 * ReadObject<T>(reader, obj) walks the stored keys and assigns the recognised ones, and
 * ReadObject<T>(reader) first constructs a new BattleRoom. The Data property depends on
 * ES3UserType_BaseRoomData.Instance having been set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine.Scripting;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
		[ES3PropertiesAttribute(new string[] {"InitPos", "IsBornRoom", "Data", "RoomEntity", "Npcs", "AllBranchNpcs", "Nodes", "Doors", "AllNpcDatas", "_isActive", "_cacheUnits", "_cacheModels", "_isTipActive"})]
	public class ES3UserType_BattleRoom : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleRoom() : base(typeof(BattleRoom)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleRoom)obj;
			
			// InitPos goes through the built-in Vector3 serializer on both write and read.
			writer.WriteProperty("InitPos", instance.InitPos, ES3Type_Vector3.Instance);
			
			writer.WriteProperty("IsBornRoom", instance.IsBornRoom, ES3Type_bool.Instance);
			
			writer.WriteProperty("Data", instance.Data, ES3UserType_BaseRoomData.Instance);
			
			// Only a reference to RoomEntity is written, and on load the reader resolves it as
			// MOD_Entity_BaseRoom.
			writer.WritePropertyByRef("RoomEntity", instance.RoomEntity);
			
			// Npcs and AllBranchNpcs share an element type and list serializer but are stored
			// under separate keys as separate lists.
			writer.WriteProperty("Npcs", instance.Npcs, ES3TypeMgr.GetES3Type(typeof(List<MOD_Entity_Npc>)));
			
			writer.WriteProperty("AllBranchNpcs", instance.AllBranchNpcs, ES3TypeMgr.GetES3Type(typeof(List<MOD_Entity_Npc>)));
			
			writer.WriteProperty("Nodes", instance.Nodes, ES3TypeMgr.GetES3Type(typeof(List<MOD_Entity_Node>)));
			
			writer.WriteProperty("Doors", instance.Doors, ES3TypeMgr.GetES3Type(typeof(List<MOD_Entity_Door>)));
			
			writer.WriteProperty("AllNpcDatas", instance.AllNpcDatas, ES3TypeMgr.GetES3Type(typeof(List<MOD_Data_Npc>)));
			}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleRoom)obj;
			// For data containing only IsBornRoom and Doors, those two fields are set, and
			// InitPos, Data and the other lists keep the values the object already had.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "InitPos":
						instance.InitPos = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					
					case "IsBornRoom":
						instance.IsBornRoom = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					
					case "Data":
						instance.Data = reader.Read<BaseRoomData>(ES3UserType_BaseRoomData.Instance);
						break;
					
					case "RoomEntity":
						instance.RoomEntity = reader.Read<MOD_Entity_BaseRoom>();
						break;
					
					case "Npcs":
						instance.Npcs = reader.Read<System.Collections.Generic.List<MOD_Entity_Npc>>();
						break;
					
					case "AllBranchNpcs":
						instance.AllBranchNpcs = reader.Read<System.Collections.Generic.List<MOD_Entity_Npc>>();
						break;
					
					case "Nodes":
						instance.Nodes = reader.Read<System.Collections.Generic.List<MOD_Entity_Node>>();
						break;
					
					case "Doors":
						instance.Doors = reader.Read<System.Collections.Generic.List<MOD_Entity_Door>>();
						break;
					
					case "AllNpcDatas":
						instance.AllNpcDatas = reader.Read<System.Collections.Generic.List<MOD_Data_Npc>>();
						break;
					// An unrecognised key is consumed by Skip so that reading continues with the
					// next stored property.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The new room starts from BattleRoom's own constructor, whose defaults persist for
			// any key the data lacks.
			var instance = new BattleRoom();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleRoomArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_BattleRoom.Instance at construction, so that serializer must exist
		/// already.
		/// </summary>
		public ES3UserType_BattleRoomArray() : base(typeof(BattleRoom[]), ES3UserType_BattleRoom.Instance){Instance = this;}
	}
}
