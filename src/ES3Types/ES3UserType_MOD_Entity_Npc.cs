/*
 * Saves and restores an NPC component's fields by writing each selected field under a string key
 * and reading the keys back in whatever order the save holds them. WriteComponent and
 * ReadComponent must use the same key strings, because a key written under one name and read under
 * another never reaches its field and is skipped. The read loop only assigns fields whose keys are
 * present, so a field missing from a save keeps the value the component already had. The array
 * type reuses the single-element serializer for NPC arrays.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MOD;
using Game;


namespace ES3Types
{
	/// <summary>
	/// Preserve stops Unity's managed code stripping from removing this class, since none of the
	/// shown code constructs it directly.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("BattleRole", "UpTarPos", "RestUpPos", "NpcStartPos", "EscapePassState", "Relations", "TrustOptions", "_warnTip", "_randomPatrolPos", "_fixedPatrolPos", "_isFindHero", "CurrentState", "LateSetDir", "State", "TriggerAuthority", "Seek", "Model", "PathFind", "RVO", "IsAutoMove", "CurrentMoveData", "Dir", "_cacheUnitElements", "_cacheAreaElements", "_hits", "_lastPos", "_cacheDirLenth", "_cacheCount", "Key", "Data", "FxList", "_cacheBindNpc", "_isActionTipActive", "_fxObj", "serializationData")]
	public class ES3UserType_MOD_Entity_Npc : ES3ComponentType
	{
		/// <summary>
		/// Set by the constructor so other serializers, such as the array type below, can pass this
		/// object on as an element type; it stays null until the constructor has run.
		/// </summary>
		public static ES3Type Instance;

		/// <summary>
		/// Publishes this object through Instance, so constructing the serializer again replaces
		/// the stored reference.
		/// </summary>
		public ES3UserType_MOD_Entity_Npc() : base(typeof(global::MOD_Entity_Npc)){Instance = this; priority = 1;}


		/// <summary>
		/// Value fields go out with an explicit ES3 type, while the fields written with
		/// WritePropertyByRef are saved as references to their objects and not as copies of their
		/// contents.
		/// </summary>
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (global::MOD_Entity_Npc)obj;
			
			// BattleRole is written through its own user type, so its inner fields follow that
			// serializer's key set.
			writer.WriteProperty("BattleRole", instance.BattleRole, ES3UserType_Game_BattleNpcRole.Instance);
			writer.WriteProperty("UpTarPos", instance.UpTarPos, ES3Type_Vector3.Instance);
			writer.WriteProperty("RestUpPos", instance.RestUpPos, ES3Type_bool.Instance);
			writer.WriteProperty("NpcStartPos", instance.NpcStartPos, ES3Type_Vector3.Instance);
			writer.WriteProperty("EscapePassState", instance.EscapePassState, ES3Type_bool.Instance);
			// The list serializer is looked up by its closed generic type at write time; the
			// matching read names the list type only through the generic argument.
			writer.WriteProperty("Relations", instance.Relations, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::BaseRelation>)));
			writer.WriteProperty("TrustOptions", instance.TrustOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::BaseTrustOption>)));
		
			// From here to FxList the keys and serializers match the Role serializer entry for
			// entry, so the fields the two share are stored the same way.
			writer.WriteProperty("CurrentState", instance.CurrentState, ES3Type_enum.Instance);
			writer.WriteProperty("LateSetDir", instance.LateSetDir, ES3Type_bool.Instance);
			writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
			writer.WriteProperty("TriggerAuthority", instance.TriggerAuthority, ES3Type_enum.Instance);
			writer.WritePropertyByRef("Seek", instance.Seek);
			writer.WritePropertyByRef("Model", instance.Model);
			writer.WritePropertyByRef("PathFind", instance.PathFind);
			writer.WritePropertyByRef("RVO", instance.RVO);
			writer.WriteProperty("IsAutoMove", instance.IsAutoMove, ES3Type_bool.Instance);
			writer.WriteProperty("CurrentMoveData", instance.CurrentMoveData, ES3UserType_RoleMoveStateData.Instance);
			writer.WriteProperty("Dir", instance.Dir, ES3Type_enum.Instance);
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WritePropertyByRef("Data", instance.Data);
			writer.WriteProperty("FxList", instance.FxList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<UnityEngine.GameObject>)));
        }

		/// <summary>
		/// Walks the keys present in the save one at a time; each case consumes exactly one value
		/// before the loop moves on.
		/// </summary>
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			// The cast throws InvalidCastException if obj is not a MOD_Entity_Npc.
			var instance = (global::MOD_Entity_Npc)obj;
		
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "BattleRole":
						instance.BattleRole = reader.Read<Game.BattleNpcRole>(ES3UserType_Game_BattleNpcRole.Instance);
						break;
					case "UpTarPos":
						instance.UpTarPos = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "RestUpPos":
						instance.RestUpPos = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "NpcStartPos":
						instance.NpcStartPos = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "EscapePassState":
						instance.EscapePassState = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Relations":
						// Assigning the read list replaces the component's list as a whole, so
						// entries held before loading are not merged with the loaded ones.
						instance.Relations = reader.Read<System.Collections.Generic.List<global::BaseRelation>>();
						break;
					case "TrustOptions":
						instance.TrustOptions = reader.Read<System.Collections.Generic.List<global::BaseTrustOption>>();
						break;
					case "CurrentState":
						// CurrentState is read as the EState enum nested in MOD_Entity_Role, the
						// same type the Role serializer uses for this key.
						instance.CurrentState = reader.Read<global::MOD_Entity_Role.EState>(ES3Type_enum.Instance);
						break;
					case "LateSetDir":
						instance.LateSetDir = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "State":
						instance.State = reader.Read<global::EMapRoleState>(ES3Type_enum.Instance);
						break;
					case "TriggerAuthority":
						instance.TriggerAuthority = reader.Read<global::ETriggerAuthority>(ES3Type_enum.Instance);
						break;
					case "Seek":
						// Seeker has no user type in this code, so its serializer comes from the
						// type manager lookup, as on the write side.
						instance.Seek = reader.Read<Pathfinding.Seeker>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(Pathfinding.Seeker)));
						break;
					case "Model":
						instance.Model = reader.Read<global::RoleModel>(ES3UserType_RoleModel.Instance);
						break;
					case "PathFind":
						instance.PathFind = reader.Read<Pathfinding.AIPath>(ES3UserType_AIPath.Instance);
						break;
					case "RVO":
						instance.RVO = reader.Read<Pathfinding.RVO.RVOController>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(Pathfinding.RVO.RVOController)));
						break;
					case "IsAutoMove":
						instance.IsAutoMove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CurrentMoveData":
						instance.CurrentMoveData = reader.Read<global::RoleMoveStateData>(ES3UserType_RoleMoveStateData.Instance);
						break;
					case "Dir":
						instance.Dir = reader.Read<global::ERoleDir>(ES3Type_enum.Instance);
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Data":
						instance.Data = reader.Read<global::MOD_Data_BaseUnit>(ES3UserType_MOD_Data_BaseUnit.Instance);
						break;
					case "FxList":
						instance.FxList = reader.Read<System.Collections.Generic.List<UnityEngine.GameObject>>();
						break;
					default:
						// Keys with no case here, including names in the attribute list that
						// WriteComponent never writes, are consumed by Skip so the loop stays
						// aligned on the next key.
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3UserType_MOD_Entity_NpcArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type is read from ES3UserType_MOD_Entity_Npc.Instance at construction time,
		/// so it is whatever that field holds when this constructor runs.
		/// </summary>
		public ES3UserType_MOD_Entity_NpcArray() : base(typeof(global::MOD_Entity_Npc[]), ES3UserType_MOD_Entity_Npc.Instance)
		{
			Instance = this;
		}
	}
}
