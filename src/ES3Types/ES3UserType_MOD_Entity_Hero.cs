/*
 * Saves and loads a MOD_Entity_Hero component through ES3. WriteComponent emits twenty named
 * properties covering movement flags, enum states, pathfinding components, the model, the current
 * move data and the unit key, data and effects list. ReadComponent loops over the names found in
 * the saved data and assigns each recognised one onto an existing hero, skipping the rest. Unity
 * components and the unit data are stored by reference; flags, enums, strings and lists are stored
 * by value. The array serializer depends on this type's static Instance being set first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Keeps Unity's managed code stripping from removing this serializer class from builds.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"NodeSize", "IsEnteringRoom", "_playerState", "LockTransferMap", "DialogOpts", "IsTriggerElement", "_isRegisterKeyFunc", "IsShowActionTip", "_isRest", "_sheleterRenders", "_sheleterEnterDict", "_sheleterExitDict", "_showTime", "_cacheRoomEnemyList", "_cacheBattleList", "CurrentState", "LateSetDir", "State", "TriggerAuthority", "Seek", "Model", "PathFind", "RVO", "IsAutoMove", "CurrentMoveData", "Dir", "_cacheUnitElements", "_cacheAreaElements", "_hits", "_lastPos", "_cacheDirLenth", "_cacheCount", "Key", "Data", "FxList", "_cacheBindNpc", "_isActionTipActive", "_fxObj", "serializationData"})]
	public class ES3UserType_MOD_Entity_Hero : ES3ComponentType
	{
		// Set by the constructor and read by the array serializer below, so it is null until an
		// instance has been built.
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Entity_Hero() : base(typeof(global::MOD_Entity_Hero))
		{ 
			Instance = this;
			priority = 1; 
		}

		// Write order is fixed, but reading does not depend on it; only the name strings link each
		// value to its case in ReadComponent.
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (global::MOD_Entity_Hero)obj;
			
			writer.WriteProperty("NodeSize", instance.NodeSize, ES3Type_float.Instance);
			writer.WriteProperty("IsEnteringRoom", instance.IsEnteringRoom, ES3Type_bool.Instance);
			writer.WriteProperty("LockTransferMap", instance.LockTransferMap, ES3Type_bool.Instance);
			writer.WriteProperty("DialogOpts", instance.DialogOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.TimeLine.NpcEachDialogOption>)));
			writer.WriteProperty("IsTriggerElement", instance.IsTriggerElement, ES3Type_bool.Instance);
			writer.WriteProperty("IsShowActionTip", instance.IsShowActionTip, ES3Type_bool.Instance);
			// All three enum-typed state fields share ES3Type_enum; the concrete enum type is
			// supplied on the read side by the type argument.
			writer.WriteProperty("CurrentState", instance.CurrentState, ES3Type_enum.Instance);
			writer.WriteProperty("LateSetDir", instance.LateSetDir, ES3Type_bool.Instance);
			writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
			writer.WriteProperty("TriggerAuthority", instance.TriggerAuthority, ES3Type_enum.Instance);
			// Seek, Model, PathFind and RVO are components, so only references to them are
			// written, not their contents.
			writer.WritePropertyByRef("Seek", instance.Seek);
			writer.WritePropertyByRef("Model", instance.Model);
			writer.WritePropertyByRef("PathFind", instance.PathFind);
			writer.WritePropertyByRef("RVO", instance.RVO);
			writer.WriteProperty("IsAutoMove", instance.IsAutoMove, ES3Type_bool.Instance);
			// The move-state data is written by value through its own user-type serializer, unlike
			// the by-reference component fields around it.
			writer.WriteProperty("CurrentMoveData", instance.CurrentMoveData, ES3UserType_RoleMoveStateData.Instance);
			writer.WriteProperty("Dir", instance.Dir, ES3Type_enum.Instance);
			// Key, Data and FxList are written the same way as in the MOD_Entity_Node serializer.
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WritePropertyByRef("Data", instance.Data);
			writer.WriteProperty("FxList", instance.FxList, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<UnityEngine.GameObject>)));
		}

		// Assigns onto the hero passed in rather than creating one; a property missing from the
		// saved data leaves that field unchanged.
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MOD_Entity_Hero)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "NodeSize":
						instance.NodeSize = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "IsEnteringRoom":
						instance.IsEnteringRoom = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "LockTransferMap":
						instance.LockTransferMap = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DialogOpts":
						instance.DialogOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.TimeLine.NpcEachDialogOption>>();
						break;
					case "IsTriggerElement":
						instance.IsTriggerElement = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsShowActionTip":
						instance.IsShowActionTip = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CurrentState":
						// The type argument picks which enum the shared ES3Type_enum produces;
						// reading with the wrong enum type would mis-map the stored value.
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
						// Seeker has no Instance field referenced here, so its ES3Type is fetched
						// from ES3TypeMgr on each read; RVOController below is handled the same
						// way.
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
						// Data was written by reference, and here it is read back through the
						// MOD_Data_BaseUnit user-type serializer.
						instance.Data = reader.Read<global::MOD_Data_BaseUnit>(ES3UserType_MOD_Data_BaseUnit.Instance);
						break;
					case "FxList":
						instance.FxList = reader.Read<System.Collections.Generic.List<UnityEngine.GameObject>>();
						break;
					// Unrecognised names are passed to Skip so their values are consumed and the
					// loop stays aligned on the next property name.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_MOD_Entity_HeroArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element serializer from ES3UserType_MOD_Entity_Hero.Instance, which must
		/// already be constructed or null is passed as the element type.
		/// </summary>
		public ES3UserType_MOD_Entity_HeroArray() : base(typeof(global::MOD_Entity_Hero[]), ES3UserType_MOD_Entity_Hero.Instance)
		{
			Instance = this;
		}
	}
}
