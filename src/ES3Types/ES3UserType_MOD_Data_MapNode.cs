/*
 * Saves and restores MOD_Data_MapNode components for Easy Save 3 by pairing each field with a
 * property name and the ES3Type that encodes it. WriteComponent writes every field as a named
 * property. ReadComponent walks the property names actually present in the stored data and assigns
 * only the ones it recognizes, so reading does not depend on the order of the writes. The two
 * classes find each other through their static Instance fields: the array handler's constructor
 * reads the element handler's Instance, so the element handler has to be constructed first.
 */
using ES3Internal;
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    /// <summary>
    /// A field on MOD_Data_MapNode is saved and loaded only once it has a WriteProperty call and a
    /// case in ReadComponent with exactly the same string, because reading dispatches on the stored
    /// name.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("NodeType", "IsStartNode", "EnterRoomOpt", "Consume", "IsRepeatConsume", "IsRepeatedly", "AddExtraTips", "NextMapKey", "DisplayChecks", "TriggerChecks", "OptionsDatas", "UseCustomPoint", "TarUIPos", "BindNpc", "IsDialogNoLookHero", "SceneItems", "IsBornNode", "Key", "NodeName", "PosData", "InteractivePosDatas", "SeekerLayer", "InteractiveTip", "Trans_Nodes", "EventData", "_cacheTempKey", "serializationData")]
    public class ES3UserType_MOD_Data_MapNode : ES3ComponentType
    {
        /// <summary>
        /// Null until the constructor runs; ES3UserType_MOD_Data_MapNodeArray passes this value as
        /// its element handler when it is built.
        /// </summary>
        public static ES3Type Instance;
        /// <summary>
        /// Registers MOD_Data_MapNode with the base type, publishes this object in Instance and
        /// sets the inherited priority field to 1.
        /// </summary>
        public ES3UserType_MOD_Data_MapNode() : base(typeof(MOD_Data_MapNode)) { Instance = this;priority = 1;}
		
		/// <summary>
		/// The cast is unchecked, so any object that is not a MOD_Data_MapNode throws
		/// InvalidCastException here. Enums share ES3Type_enum, and lists and nested game types get
		/// their handler from ES3TypeMgr.GetES3Type on every call.
		/// </summary>
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (MOD_Data_MapNode)obj;
			
			writer.WriteProperty("NodeType", instance.NodeType, ES3Type_enum.Instance);
			writer.WriteProperty("IsStartNode", instance.IsStartNode, ES3Type_bool.Instance);
			writer.WriteProperty("EnterRoomOpt", instance.EnterRoomOpt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(GamePlayEvent.Transfer.EnterRoomOption)));
			writer.WriteProperty("Consume", instance.Consume, ES3Type_int.Instance);
			writer.WriteProperty("IsRepeatConsume", instance.IsRepeatConsume, ES3Type_bool.Instance);
			writer.WriteProperty("IsRepeatedly", instance.IsRepeatedly, ES3Type_bool.Instance);
			writer.WriteProperty("AddExtraTips", instance.AddExtraTips, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("NextMapKey", instance.NextMapKey, ES3Type_string.Instance);
			writer.WriteProperty("DisplayChecks", instance.DisplayChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
			writer.WriteProperty("TriggerChecks", instance.TriggerChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
			writer.WriteProperty("OptionsDatas", instance.OptionsDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MapOptionsData>)));
			writer.WriteProperty("UseCustomPoint", instance.UseCustomPoint, ES3Type_bool.Instance);
			writer.WriteProperty("TarUIPos", instance.TarUIPos, ES3Type_Vector3.Instance);
			writer.WriteProperty("BindNpc", instance.BindNpc, ES3Type_string.Instance);
			writer.WriteProperty("IsDialogNoLookHero", instance.IsDialogNoLookHero, ES3Type_bool.Instance);
			writer.WriteProperty("SceneItems", instance.SceneItems, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<SceneItemTipData>)));
			writer.WriteProperty("IsBornNode", instance.IsBornNode, ES3Type_bool.Instance);
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WriteProperty("NodeName", instance.NodeName, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("PosData", instance.PosData, ES3Internal.ES3TypeMgr.GetES3Type(typeof(GamePlayEvent.TransPosData)));
			writer.WriteProperty("InteractivePosDatas", instance.InteractivePosDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.TransPosData>)));
			writer.WriteProperty("SeekerLayer", instance.SeekerLayer, ES3Type_enum.Instance);
			// InteractiveTip is a GameObject, so it goes through WritePropertyByRef rather than a
			// value handler; ReadComponent resolves it with ES3Type_GameObject.
			writer.WritePropertyByRef("InteractiveTip", instance.InteractiveTip);
			writer.WriteProperty("Trans_Nodes", instance.Trans_Nodes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<UnityEngine.GameObject>)));
			writer.WriteProperty("EventData", instance.EventData, ES3UserType_MOD_EventData.Instance);
		}

		/// <summary>
		/// Only fields whose names occur in the data are assigned, and any other field keeps the
		/// value the instance already had. For example, stored properties Key, Foo and Consume set
		/// Key, skip Foo, set Consume, and leave NodeType and every other field untouched.
		/// </summary>
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD_Data_MapNode)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "NodeType":
						// The generic argument supplies the concrete enum type that the shared
						// ES3Type_enum handler decodes into.
						instance.NodeType = reader.Read<EMapNodeType>(ES3Type_enum.Instance);
						break;
					case "IsStartNode":
						instance.IsStartNode = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "EnterRoomOpt":
						instance.EnterRoomOpt = reader.Read<GamePlayEvent.Transfer.EnterRoomOption>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(GamePlayEvent.Transfer.EnterRoomOption)));
						break;
					case "Consume":
						instance.Consume = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsRepeatConsume":
						instance.IsRepeatConsume = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsRepeatedly":
						instance.IsRepeatedly = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AddExtraTips":
						instance.AddExtraTips = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "NextMapKey":
						instance.NextMapKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "DisplayChecks":
						// No handler is passed for list reads, so the reader chooses one from the
						// generic type argument.
						instance.DisplayChecks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "TriggerChecks":
						instance.TriggerChecks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "OptionsDatas":
						instance.OptionsDatas = reader.Read<System.Collections.Generic.List<MapOptionsData>>();
						break;
					case "UseCustomPoint":
						instance.UseCustomPoint = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TarUIPos":
						instance.TarUIPos = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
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
					// Skip consumes the value of an unrecognized property so the loop stays
					// aligned with the next name in the stream.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	/// <summary>
	/// Handles MOD_Data_MapNode[] by handing each element to the component handler above.
	/// </summary>
	public class ES3UserType_MOD_Data_MapNodeArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_MOD_Data_MapNode.Instance as it stands at this moment, and gets
		/// null if that handler has not been constructed yet.
		/// </summary>
		public ES3UserType_MOD_Data_MapNodeArray() : base(typeof(MOD_Data_MapNode[]), ES3UserType_MOD_Data_MapNode.Instance)
		{
			Instance = this;
		}
	}
}
