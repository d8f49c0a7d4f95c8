/*
 * Saves and restores MOD_Data_Node components for Easy Save 3. WriteComponent writes twelve named
 * properties with their handlers, and ReadComponent assigns a field for each recognized name in
 * the stored data, skipping the rest. These twelve names and handlers are the same ones the
 * MOD_Data_MapNode handler writes after its own map fields, so both formats encode the shared node
 * fields the same way.
 */
using ES3Internal;
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    /// <summary>
    /// Every WriteProperty name needs a matching case string in ReadComponent for the value to come
    /// back on load.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("BindNpc", "IsDialogNoLookHero", "SceneItems", "IsBornNode", "Key", "NodeName", "PosData", "InteractivePosDatas", "SeekerLayer", "InteractiveTip", "Trans_Nodes", "EventData", "_cacheTempKey", "serializationData")]
    public class ES3UserType_MOD_Data_Node : ES3ComponentType
    {
        /// <summary>
        /// Null until the constructor runs; ES3UserType_MOD_Data_NodeArray reads it when it is
        /// built.
        /// </summary>
        public static ES3Type Instance;
        public ES3UserType_MOD_Data_Node() : base(typeof(MOD_Data_Node)) { Instance = this;priority = 1;}
		
		/// <summary>
		/// The cast is unchecked. PosData is a single value but still gets its handler from
		/// ES3TypeMgr by type, and InteractiveTip is written by reference.
		/// </summary>
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (MOD_Data_Node)obj;
			
			writer.WriteProperty("BindNpc", instance.BindNpc, ES3Type_string.Instance);
			writer.WriteProperty("IsDialogNoLookHero", instance.IsDialogNoLookHero, ES3Type_bool.Instance);
			writer.WriteProperty("SceneItems", instance.SceneItems, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<SceneItemTipData>)));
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
		/// Assigns fields in the order the stored names appear; a field whose name is absent keeps
		/// the value it had before the read.
		/// </summary>
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD_Data_Node)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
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
						// No handler is passed, so the reader resolves one for
						// GamePlayEvent.TransPosData from the type argument.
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
					// Skip consumes the value of an unrecognized name so the next property is read
					// from the correct position.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3UserType_MOD_Data_NodeArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element handler's Instance now, so ES3UserType_MOD_Data_Node must be
		/// constructed before this class.
		/// </summary>
		public ES3UserType_MOD_Data_NodeArray() : base(typeof(MOD_Data_Node[]), ES3UserType_MOD_Data_Node.Instance)
		{
			Instance = this;
		}
	}
}
