/*
 * Maps a MOD_Data_TransferMapNode component to and from Easy Save 3 data, one property at a time.
 * WriteComponent emits each member under a string key with a chosen serializer. Primitives and
 * enums use the shared built-in types, nested project types use their ES3UserType Instance, and
 * lists and other classes are looked up through ES3TypeMgr. ReadComponent walks whichever keys the
 * stored data holds, in any order, and assigns the matching member of the existing component. The
 * attribute names more members than are written; names such as _cacheTempKey and serializationData
 * have no read case and are skipped if met.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsRoot", "BindMapKey", "NodeReference", "ExtraDesList", "NodeType", "IsStartNode", "EnterRoomOpt", "Consume", "IsRepeatConsume", "IsRepeatedly", "AddExtraTips", "NextMapKey", "DisplayChecks", "TriggerChecks", "OptionsDatas", "UseCustomPoint", "TarUIPos", "BindNpc", "IsDialogNoLookHero", "SceneItems", "IsBornNode", "Key", "NodeName", "PosData", "InteractivePosDatas", "SeekerLayer", "InteractiveTip", "Trans_Nodes", "EventData", "_cacheTempKey", "serializationData")]
	public class ES3UserType_MOD_Data_TransferMapNode : ES3ComponentType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Stores this serializer in the static Instance when constructed. The array type below
		/// reads that field in its own constructor, so this one must be constructed first.
		/// </summary>
		public ES3UserType_MOD_Data_TransferMapNode() : base(typeof(MOD_Data_TransferMapNode)){ Instance = this; priority = 1;}


		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			// The cast assumes obj is a MOD_Data_TransferMapNode; any other type throws
			// InvalidCastException.
			var instance = (MOD_Data_TransferMapNode)obj;
			writer.WriteProperty("IsRoot", instance.IsRoot, ES3Type_bool.Instance);
			writer.WriteProperty("BindMapKey", instance.BindMapKey, ES3Type_string.Instance);
			writer.WriteProperty("NodeReference", instance.NodeReference, ES3UserType_TextureResourceReference.Instance);
			// ExtraDesList has no dedicated serializer field, so its list type is resolved at
			// write time through ES3TypeMgr. The read side calls the generic Read and resolves the
			// same list type from its type argument.
			writer.WriteProperty("ExtraDesList", instance.ExtraDesList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<TransferMapDesData>)));
			// Every enum is written with the shared ES3Type_enum; the concrete enum type is
			// supplied only on read, through the type argument, for example EMapNodeType for
			// NodeType.
			writer.WriteProperty("NodeType", instance.NodeType, ES3Type_enum.Instance);
			writer.WriteProperty("IsStartNode", instance.IsStartNode, ES3Type_bool.Instance);
			writer.WriteProperty("EnterRoomOpt", instance.EnterRoomOpt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(GamePlayEvent.Transfer.EnterRoomOption)));
			writer.WriteProperty("Consume", instance.Consume, ES3Type_int.Instance);
			writer.WriteProperty("IsRepeatConsume", instance.IsRepeatConsume, ES3Type_bool.Instance);
			writer.WriteProperty("IsRepeatedly", instance.IsRepeatedly, ES3Type_bool.Instance);
			writer.WriteProperty("AddExtraTips", instance.AddExtraTips, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("NextMapKey", instance.NextMapKey, ES3Type_string.Instance);
			writer.WriteProperty("DisplayChecks", instance.DisplayChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BaseBranchCheck>)));
			writer.WriteProperty("TriggerChecks", instance.TriggerChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BaseBranchCheck>)));
			writer.WriteProperty("OptionsDatas", instance.OptionsDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MapOptionsData>)));
			writer.WriteProperty("UseCustomPoint", instance.UseCustomPoint, ES3Type_bool.Instance);
			writer.WriteProperty("TarUIPos", instance.TarUIPos, ES3Type_Vector3.Instance);
			writer.WriteProperty("BindNpc", instance.BindNpc, ES3Type_string.Instance);
			writer.WriteProperty("IsDialogNoLookHero", instance.IsDialogNoLookHero, ES3Type_bool.Instance);
			writer.WriteProperty("SceneItems", instance.SceneItems, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<SceneItemTipData>)));
			writer.WriteProperty("IsBornNode", instance.IsBornNode, ES3Type_bool.Instance);
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WriteProperty("NodeName", instance.NodeName, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("PosData", instance.PosData, ES3Internal.ES3TypeMgr.GetES3Type(typeof(GamePlayEvent.TransPosData)));
			writer.WriteProperty("InteractivePosDatas", instance.InteractivePosDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.TransPosData>)));
			writer.WriteProperty("SeekerLayer", instance.SeekerLayer, ES3Type_enum.Instance);
			// InteractiveTip is written by reference, not through a value serializer, unlike
			// Trans_Nodes below, which goes through the list serializer for GameObject. On load it
			// is read back through ES3Type_GameObject.
			writer.WritePropertyByRef("InteractiveTip", instance.InteractiveTip);
			writer.WriteProperty("Trans_Nodes", instance.Trans_Nodes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<UnityEngine.GameObject>)));
			writer.WriteProperty("EventData", instance.EventData, ES3UserType_MOD_EventData.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD_Data_TransferMapNode)obj;
			// reader.Properties yields the keys present in the stored data, so write order does
			// not matter here. Members whose keys are absent keep whatever value the component
			// already held.
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// Each case key must equal the string used in WriteComponent. Renaming only
					// one side sends saved values to Skip, and they are not restored.
					case "IsRoot":
						instance.IsRoot= reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "BindMapKey":
						instance.BindMapKey= reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "NodeReference":
						instance.NodeReference= reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "ExtraDesList":
						instance.ExtraDesList= reader.Read<System.Collections.Generic.List<TransferMapDesData>>();
						break;
					case "NodeType":
						instance.NodeType= reader.Read<EMapNodeType>(ES3Type_enum.Instance);
						break;
					case "IsStartNode":
						instance.IsStartNode= reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "EnterRoomOpt":
						// EnterRoomOpt is read with a serializer looked up from ES3TypeMgr,
						// matching its write call, while PosData and the lists rely on the generic
						// Read alone.
						instance.EnterRoomOpt= reader.Read<GamePlayEvent.Transfer.EnterRoomOption>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(GamePlayEvent.Transfer.EnterRoomOption)));
						break;
					case "Consume":
						// Example: a stored Consume of 3 is read as an Int32 and assigned
						// directly. There is no range check, so zero or negative values load
						// unchanged.
						instance.Consume= reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsRepeatConsume":
						instance.IsRepeatConsume= reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsRepeatedly":
						instance.IsRepeatedly= reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AddExtraTips":
						instance.AddExtraTips= reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "NextMapKey":
						instance.NextMapKey= reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "DisplayChecks":
						instance.DisplayChecks= reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "TriggerChecks":
						instance.TriggerChecks= reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "OptionsDatas":
						instance.OptionsDatas= reader.Read<System.Collections.Generic.List<MapOptionsData>>();
						break;
					case "UseCustomPoint":
						instance.UseCustomPoint= reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TarUIPos":
						instance.TarUIPos= reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "BindNpc":
						instance.BindNpc= reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsDialogNoLookHero":
						instance.IsDialogNoLookHero= reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SceneItems":
						instance.SceneItems= reader.Read<System.Collections.Generic.List<SceneItemTipData>>();
						break;
					case "IsBornNode":
						instance.IsBornNode= reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Key":
						instance.Key= reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "NodeName":
						instance.NodeName= reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "PosData":
						instance.PosData= reader.Read<GamePlayEvent.TransPosData>();
						break;
					case "InteractivePosDatas":
						instance.InteractivePosDatas= reader.Read<System.Collections.Generic.List<GamePlayEvent.TransPosData>>();
						break;
					case "SeekerLayer":
						instance.SeekerLayer= reader.Read<ESeekerType>(ES3Type_enum.Instance);
						break;
					case "InteractiveTip":
						instance.InteractiveTip= reader.Read<UnityEngine.GameObject>(ES3Type_GameObject.Instance);
						break;
					case "Trans_Nodes":
						instance.Trans_Nodes= reader.Read<System.Collections.Generic.List<UnityEngine.GameObject>>();
						break;
					case "EventData":
						instance.EventData= reader.Read<MOD_EventData>(ES3UserType_MOD_EventData.Instance);
						break;
					// Any key without a case, such as serializationData, is consumed by Skip so
					// the reader stays positioned at the next property.
					default:
						reader.Skip();
						break;
				}
			}
		}

	}


	public class ES3UserType_MOD_Data_TransferMapNodeArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Serializes MOD_Data_TransferMapNode arrays by handing each element to the component
		/// serializer's static Instance, which is read once when this constructor runs.
		/// </summary>
		public ES3UserType_MOD_Data_TransferMapNodeArray() : base(typeof(MOD_Data_TransferMapNode[]), ES3UserType_MOD_Data_TransferMapNode.Instance)
		{
			Instance = this;
		}
	}
}
