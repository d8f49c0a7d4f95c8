/*
 * Serializes a MOD_Data_Door component for Easy Save 3. It covers door keys, an action-cost limit,
 * the button icon and texts, a shield enum, configured check and option lists, an inserted
 * trigger, relation data, a bound NPC and scene items. It then covers the same nine fields, with
 * the same serializers, that the base-unit serializer handles. Writing emits twenty-six named
 * properties in a fixed sequence, and reading dispatches by name. Nested records are delegated to
 * their own user serializers through static Instances, while lists and other types are resolved by
 * type through ES3TypeMgr.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"SelfKey", "TargetKey", "IsDefaultClose", "ActionCostLimit", "Button_IconTip", "Localization_ButtonName", "Localization_ButtonDes", "ShieldType", "ConfigChecks", "ConfigFailOpts", "InsertOpt", "ConfigAfterOpts", "ConfigBeforeOpts", "Relation", "BindNpc", "IsDialogNoLookHero", "SceneItems", "IsBornNode", "Key", "NodeName", "PosData", "InteractivePosDatas", "SeekerLayer", "InteractiveTip", "Trans_Nodes", "EventData", "_cacheTempKey", "serializationData", "Checks", "FailOpts", "AfterOpts", "BeforeOpts"})]
	public class ES3UserType_MOD_Data_Door : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Data_Door() : base(typeof(MOD_Data_Door))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (MOD_Data_Door)obj;

			writer.WriteProperty("SelfKey", instance.SelfKey, ES3Type_string.Instance);
			writer.WriteProperty("TargetKey", instance.TargetKey, ES3Type_string.Instance);
			writer.WriteProperty("IsDefaultClose", instance.IsDefaultClose, ES3Type_bool.Instance);
			// ActionCostLimit, Button_IconTip and InsertOpt use the static Instance of their user
			// serializers. Those Instance fields start null, so the serializers must already be
			// constructed before the first write.
			writer.WriteProperty("ActionCostLimit", instance.ActionCostLimit, ES3UserType_MOD_ActionCostLimitData.Instance);
			writer.WriteProperty("Button_IconTip", instance.Button_IconTip, ES3UserType_TextureResourceReference.Instance);
			// The button name and description share the localization-key serializer that NodeName
			// also uses further down.
			writer.WriteProperty("Localization_ButtonName", instance.Localization_ButtonName, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("Localization_ButtonDes", instance.Localization_ButtonDes, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("ShieldType", instance.ShieldType, ES3Type_enum.Instance);
			// ConfigChecks holds BaseBranchCheck entries, and the three ConfigXxxOpts lists hold
			// GamePlayEvent.BaseOption entries. Each list serializer is fetched by its declared
			// list type on every write.
			writer.WriteProperty("ConfigChecks", instance.ConfigChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BaseBranchCheck>)));
			writer.WriteProperty("ConfigFailOpts", instance.ConfigFailOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("InsertOpt", instance.InsertOpt, ES3UserType_MOD_CheckTriggerContent.Instance);
			writer.WriteProperty("ConfigAfterOpts", instance.ConfigAfterOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("ConfigBeforeOpts", instance.ConfigBeforeOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
			// Relation is not a list, but it is still resolved through ES3TypeMgr by type,
			// matching its read case, which relies on the generic argument alone.
			writer.WriteProperty("Relation", instance.Relation, ES3Internal.ES3TypeMgr.GetES3Type(typeof(DoorRelationData)));
			writer.WriteProperty("BindNpc", instance.BindNpc, ES3Type_string.Instance);
			writer.WriteProperty("IsDialogNoLookHero", instance.IsDialogNoLookHero, ES3Type_bool.Instance);
			writer.WriteProperty("SceneItems", instance.SceneItems, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<SceneItemTipData>)));
			// From here on the writer emits the base-unit fields under the same names and
			// serializers as the base-unit serializer, so both produce matching keys for these
			// nine fields.
			writer.WriteProperty("IsBornNode", instance.IsBornNode, ES3Type_bool.Instance);
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WriteProperty("NodeName", instance.NodeName, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("PosData", instance.PosData, ES3Internal.ES3TypeMgr.GetES3Type(typeof(GamePlayEvent.TransPosData)));
			writer.WriteProperty("InteractivePosDatas", instance.InteractivePosDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.TransPosData>)));
			writer.WriteProperty("SeekerLayer", instance.SeekerLayer, ES3Type_enum.Instance);
			// This is the only property in the method saved by reference. It is read back through
			// the GameObject serializer.
			writer.WritePropertyByRef("InteractiveTip", instance.InteractiveTip);
			writer.WriteProperty("Trans_Nodes", instance.Trans_Nodes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<UnityEngine.GameObject>)));
			writer.WriteProperty("EventData", instance.EventData, ES3UserType_MOD_EventData.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD_Data_Door)obj;
			// Names are matched one at a time against the data, so the order of fields in the save
			// does not matter, and any name without a case is skipped.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SelfKey":
						instance.SelfKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "TargetKey":
						instance.TargetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsDefaultClose":
						instance.IsDefaultClose = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ActionCostLimit":
						instance.ActionCostLimit = reader.Read<MOD.ActionCostLimitData>(ES3UserType_MOD_ActionCostLimitData.Instance);
						break;
					case "Button_IconTip":
						instance.Button_IconTip = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "Localization_ButtonName":
						instance.Localization_ButtonName = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Localization_ButtonDes":
						instance.Localization_ButtonDes = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "ShieldType":
						instance.ShieldType = reader.Read<EDoorShieldType>(ES3Type_enum.Instance);
						break;
					case "ConfigChecks":
						// Reading a list assigns the newly loaded list to the field, replacing
						// whatever list the component held before rather than merging into it.
						instance.ConfigChecks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "ConfigFailOpts":
						instance.ConfigFailOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "InsertOpt":
						instance.InsertOpt = reader.Read<MOD.CheckTriggerContent>(ES3UserType_MOD_CheckTriggerContent.Instance);
						break;
					case "ConfigAfterOpts":
						instance.ConfigAfterOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "ConfigBeforeOpts":
						instance.ConfigBeforeOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "Relation":
						// No serializer is passed, so the generic argument DoorRelationData alone
						// selects one, matching the by-type lookup in WriteComponent.
						instance.Relation = reader.Read<DoorRelationData>();
						break;
					case "BindNpc":
						instance.BindNpc = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsDialogNoLookHero":
						instance.IsDialogNoLookHero = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SceneItems":
						instance.SceneItems = reader.Read<System.Collections.Generic.List<SceneItemTipData>>();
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
					// Checks, FailOpts, AfterOpts and BeforeOpts are typed by the interfaces
					// IBranchCheck and GamePlayEvent.IOptionFunction. WriteComponent never writes
					// them, so a save made by this serializer never contains them, and these
					// fields keep their current values. They are set only when the data carries
					// these names.
					case "Checks":
						instance.Checks = reader.Read<System.Collections.Generic.List<IBranchCheck>>();
						break;
					case "FailOpts":
						instance.FailOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
						break;
					case "AfterOpts":
						instance.AfterOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
						break;
					case "BeforeOpts":
						instance.BeforeOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
						break;
					default:
						// Skipping the value of an unknown name keeps the reader positioned at the
						// next property name.
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3UserType_MOD_Data_DoorArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_MOD_Data_Door.Instance when constructed, so the door serializer
		/// must be built first for arrays of doors to have an element serializer.
		/// </summary>
		public ES3UserType_MOD_Data_DoorArray() : base(typeof(MOD_Data_Door[]), ES3UserType_MOD_Data_Door.Instance)
		{
			Instance = this;
		}
	}
}
