/*
 * Saves and restores a map role component's state, movement and pathfinding fields by key.
 * WriteComponent emits each field as a named property, and ReadComponent matches names in any
 * order, leaving fields that have no key in the save untouched. The same keys and serializers form
 * the tail of the NPC serializer, so a change to a key or its type here has a twin there.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MOD;


namespace ES3Types
{
	/// <summary>
	/// Preserve keeps this class through Unity's managed code stripping even though no shown code
	/// calls its constructor.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CurrentState", "LateSetDir", "State", "TriggerAuthority", "Seek", "Model", "PathFind", "RVO", "IsAutoMove", "CurrentMoveData", "Dir", "_cacheUnitElements", "_cacheAreaElements", "_hits", "_lastPos", "_cacheDirLenth", "_cacheCount", "Key", "Data", "FxList", "_cacheBindNpc", "_isActionTipActive", "_fxObj", "serializationData")]
	public class ES3UserType_MOD_Entity_Role : ES3ComponentType
	{
		/// <summary>
		/// Holds the last constructed serializer; the array type below reads it as its element
		/// serializer.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_MOD_Entity_Role() : base(typeof(global::MOD_Entity_Role)){Instance = this; priority = 1;}


		/// <summary>
		/// The order of writes sets the order of keys in the save, but reading goes by name and
		/// does not depend on it.
		/// </summary>
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (global::MOD_Entity_Role)obj;
			
		
			writer.WriteProperty("CurrentState", instance.CurrentState, ES3Type_enum.Instance);
			writer.WriteProperty("LateSetDir", instance.LateSetDir, ES3Type_bool.Instance);
			writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
			writer.WriteProperty("TriggerAuthority", instance.TriggerAuthority, ES3Type_enum.Instance);
			// The seeker, model, path follower and RVO controller are stored as references, not as
			// copies of their settings.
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
		/// Iterates the keys in the save and assigns each matched field; a key that appears twice
		/// would be assigned twice, the later value winning.
		/// </summary>
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MOD_Entity_Role)obj;
		
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CurrentState":
						// EState here must stay the same enum that WriteComponent writes under
						// CurrentState.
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
						instance.Seek = reader.Read<Pathfinding.Seeker>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(Pathfinding.Seeker)));
						break;
					case "Model":
						instance.Model = reader.Read<global::RoleModel>(ES3UserType_RoleModel.Instance);
						break;
					case "PathFind":
						// PathFind reads through a user type for AIPath, while Seek and RVO get
						// their serializers from the type manager.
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
						// Skip consumes the value of an unmatched key so the next iteration starts
						// at a key.
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3UserType_MOD_Entity_RoleArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on ES3UserType_MOD_Entity_Role having been constructed first; before that its
		/// Instance is null.
		/// </summary>
		public ES3UserType_MOD_Entity_RoleArray() : base(typeof(global::MOD_Entity_Role[]), ES3UserType_MOD_Entity_Role.Instance)
		{
			Instance = this;
		}
	}
}
