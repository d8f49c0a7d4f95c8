/*
 * Saves and restores MOD_Data_Npc components for Easy Save 3. WriteComponent writes the NPC's own
 * fields first: role, visibility flags, model, patrol and fight settings. It then writes the
 * IsBornNode through EventData fields that the MOD_Data_Node handler also writes. ReadComponent
 * matches the stored names, so the order in the data does not matter, a missing name leaves its
 * field unchanged, and an unknown name is skipped. Model and InteractiveTip are GameObjects and
 * are written by reference.
 */
using ES3Internal;
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    /// <summary>
    /// A field is saved and loaded only when it has both a WriteProperty call and a ReadComponent
    /// case with an identical name string.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Priority", "PriorityInt", "RoleKey", "RoleConfigId", "Type", "OriginDir", "InitAnim", "Items", "IsNoLocalData", "IsDialogNoLookHero", "IsHideCreate", "IsNoVisibleName", "IsNoVisibleInRuleModule", "Localization_OverrideName", "ModelRes", "OverrideModelName", "AlertChecks", "PatrolType", "PatrolPoints", "PatrolPoint", "PatrolRadius", "OverrideFight", "Relation", "IsHeroNpc", "LibraryRoleKey", "IsPartner", "Model", "IsBornNode", "Key", "NodeName", "PosData", "InteractivePosDatas", "SeekerLayer", "InteractiveTip", "Trans_Nodes", "EventData", "_cacheTempKey", "serializationData")]
    public class ES3UserType_MOD_Data_Npc : ES3ComponentType
    {
        /// <summary>
        /// Null until the constructor runs; ES3UserType_MOD_Data_NpcArray reads it once, when the
        /// array handler is constructed.
        /// </summary>
        public static ES3Type Instance;
        /// <summary>
        /// Registers MOD_Data_Npc with the base type, publishes this object in Instance and sets
        /// the inherited priority field to 1.
        /// </summary>
        public ES3UserType_MOD_Data_Npc() : base(typeof(MOD_Data_Npc)) { Instance = this;priority = 1;}
		
		/// <summary>
		/// The cast is unchecked, so any object that is not a MOD_Data_Npc throws
		/// InvalidCastException. Nested game types with a dedicated user type use its Instance, and
		/// lists use ES3TypeMgr.GetES3Type.
		/// </summary>
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (MOD_Data_Npc)obj;
			
			// Priority and PriorityInt are separate fields stored with separate handlers (uint and
			// int); neither is derived from the other here, so each round-trips on its own.
			writer.WriteProperty("Priority", instance.Priority, ES3Type_uint.Instance);
			writer.WriteProperty("PriorityInt", instance.PriorityInt, ES3Type_int.Instance);
			writer.WriteProperty("RoleKey", instance.RoleKey, ES3Type_string.Instance);
			writer.WriteProperty("RoleConfigId", instance.RoleConfigId, ES3Type_int.Instance);
			// Type and OriginDir both go through ES3Type_enum; the concrete enum types ENpcType
			// and ERoleDir are supplied only by the generic arguments on read.
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("OriginDir", instance.OriginDir, ES3Type_enum.Instance);
			writer.WriteProperty("InitAnim", instance.InitAnim, ES3UserType_GamePlayEvent_SpriteAnimData.Instance);
			writer.WriteProperty("Items", instance.Items, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("IsNoLocalData", instance.IsNoLocalData, ES3Type_bool.Instance);
			writer.WriteProperty("IsDialogNoLookHero", instance.IsDialogNoLookHero, ES3Type_bool.Instance);
			writer.WriteProperty("IsHideCreate", instance.IsHideCreate, ES3Type_bool.Instance);
			writer.WriteProperty("IsNoVisibleName", instance.IsNoVisibleName, ES3Type_bool.Instance);
			writer.WriteProperty("IsNoVisibleInRuleModule", instance.IsNoVisibleInRuleModule, ES3Type_bool.Instance);
			writer.WriteProperty("Localization_OverrideName", instance.Localization_OverrideName, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("ModelRes", instance.ModelRes, ES3UserType_PrefabResoureReference.Instance);
			writer.WriteProperty("OverrideModelName", instance.OverrideModelName, ES3Type_string.Instance);
			writer.WriteProperty("AlertChecks", instance.AlertChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
			writer.WriteProperty("PatrolType", instance.PatrolType, ES3Type_enum.Instance);
			// PatrolPoints, PatrolPoint and PatrolRadius are all stored whatever PatrolType holds;
			// this handler does not check which of them the patrol mode uses.
			writer.WriteProperty("PatrolPoints", instance.PatrolPoints, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<UnityEngine.Vector3>)));
			writer.WriteProperty("PatrolPoint", instance.PatrolPoint, ES3Type_Vector3.Instance);
			writer.WriteProperty("PatrolRadius", instance.PatrolRadius, ES3Type_float.Instance);
			writer.WriteProperty("OverrideFight", instance.OverrideFight, ES3UserType_GamePlayEvent_NPC_EnterFightOption.Instance);
			writer.WriteProperty("Relation", instance.Relation, ES3UserType_RoleRelationData.Instance);
			writer.WriteProperty("IsHeroNpc", instance.IsHeroNpc, ES3Type_bool.Instance);
			writer.WriteProperty("LibraryRoleKey", instance.LibraryRoleKey, ES3Type_string.Instance);
			writer.WriteProperty("IsPartner", instance.IsPartner, ES3Type_bool.Instance);
			// Model is a GameObject, so it goes through WritePropertyByRef; ReadComponent resolves
			// it with ES3Type_GameObject.
			writer.WritePropertyByRef("Model", instance.Model);
			writer.WriteProperty("IsBornNode", instance.IsBornNode, ES3Type_bool.Instance);
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WriteProperty("NodeName", instance.NodeName, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("PosData", instance.PosData, ES3Internal.ES3TypeMgr.GetES3Type(typeof(GamePlayEvent.TransPosData)));
			writer.WriteProperty("InteractivePosDatas", instance.InteractivePosDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.TransPosData>)));
			writer.WriteProperty("SeekerLayer", instance.SeekerLayer, ES3Type_enum.Instance);
			writer.WritePropertyByRef("InteractiveTip", instance.InteractiveTip);
			writer.WriteProperty("Trans_Nodes", instance.Trans_Nodes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<UnityEngine.GameObject>)));
			writer.WriteProperty("EventData", instance.EventData, ES3UserType_MOD_EventData.Instance);
		}

		/// <summary>
		/// Each stored name either sets one field or is skipped. For example, data holding only
		/// RoleKey and PatrolRadius changes those two fields and leaves Priority, Model and all the
		/// rest as they were.
		/// </summary>
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD_Data_Npc)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Priority":
						// The UInt32 type argument matches the ES3Type_uint handler used on write;
						// a mismatch between the two handlers would decode the stored value with
						// the wrong format.
						instance.Priority = reader.Read<System.UInt32>(ES3Type_uint.Instance);
						break;
					case "PriorityInt":
						instance.PriorityInt = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "RoleKey":
						instance.RoleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RoleConfigId":
						instance.RoleConfigId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<ENpcType>(ES3Type_enum.Instance);
						break;
					case "OriginDir":
						instance.OriginDir = reader.Read<ERoleDir>(ES3Type_enum.Instance);
						break;
					case "InitAnim":
						instance.InitAnim = reader.Read<GamePlayEvent.SpriteAnimData>(ES3UserType_GamePlayEvent_SpriteAnimData.Instance);
						break;
					case "Items":
						instance.Items = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "IsNoLocalData":
						instance.IsNoLocalData = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsDialogNoLookHero":
						instance.IsDialogNoLookHero = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsHideCreate":
						instance.IsHideCreate = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsNoVisibleName":
						instance.IsNoVisibleName = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsNoVisibleInRuleModule":
						instance.IsNoVisibleInRuleModule = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Localization_OverrideName":
						instance.Localization_OverrideName = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "ModelRes":
						instance.ModelRes = reader.Read<PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
						break;
					case "OverrideModelName":
						instance.OverrideModelName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "AlertChecks":
						instance.AlertChecks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "PatrolType":
						instance.PatrolType = reader.Read<EPatrolType>(ES3Type_enum.Instance);
						break;
					case "PatrolPoints":
						// No handler is passed, so the reader resolves the List<Vector3> handler
						// from the type argument.
						instance.PatrolPoints = reader.Read<System.Collections.Generic.List<UnityEngine.Vector3>>();
						break;
					case "PatrolPoint":
						instance.PatrolPoint = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "PatrolRadius":
						instance.PatrolRadius = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "OverrideFight":
						instance.OverrideFight = reader.Read<GamePlayEvent.NPC.EnterFightOption>(ES3UserType_GamePlayEvent_NPC_EnterFightOption.Instance);
						break;
					case "Relation":
						instance.Relation = reader.Read<RoleRelationData>(ES3UserType_RoleRelationData.Instance);
						break;
					case "IsHeroNpc":
						instance.IsHeroNpc = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "LibraryRoleKey":
						instance.LibraryRoleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsPartner":
						instance.IsPartner = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Model":
						instance.Model = reader.Read<UnityEngine.GameObject>(ES3Type_GameObject.Instance);
						break;
					case "IsBornNode":
						instance.IsBornNode = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "NodeName":
						instance.NodeName = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "PosData":
						instance.PosData = reader.Read<GamePlayEvent.TransPosData>();
						break;
					case "InteractivePosDatas":
						instance.InteractivePosDatas = reader.Read<System.Collections.Generic.List<GamePlayEvent.TransPosData>>();
						break;
					case "SeekerLayer":
						instance.SeekerLayer = reader.Read<ESeekerType>(ES3Type_enum.Instance);
						break;
					case "InteractiveTip":
						instance.InteractiveTip = reader.Read<UnityEngine.GameObject>(ES3Type_GameObject.Instance);
						break;
					case "Trans_Nodes":
						instance.Trans_Nodes = reader.Read<System.Collections.Generic.List<UnityEngine.GameObject>>();
						break;
					case "EventData":
						instance.EventData = reader.Read<MOD_EventData>(ES3UserType_MOD_EventData.Instance);
						break;
					// Skip consumes the value of an unrecognized property so the loop stays
					// aligned with the next name.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3UserType_MOD_Data_NpcArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built from ES3UserType_MOD_Data_Npc.Instance as it is now, so the element handler must
		/// be constructed first or null is passed.
		/// </summary>
		public ES3UserType_MOD_Data_NpcArray() : base(typeof(MOD_Data_Npc[]), ES3UserType_MOD_Data_Npc.Instance)
		{
			Instance = this;
		}
	}
}
