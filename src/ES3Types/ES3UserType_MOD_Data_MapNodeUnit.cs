/*
 * Saves and restores MOD_Data_MapNodeUnit components for Easy Save 3. WriteComponent writes twelve
 * named properties, each with its ES3Type, and ReadComponent assigns fields by matching the names
 * found in the stored data. Unlike the MOD_Data_MapNode handler, this one stores the node identity
 * as NodeKey and has no position, scene or event fields.
 */
using ES3Internal;
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    /// <summary>
    /// Each name written in WriteComponent needs a case with the same string in ReadComponent, or
    /// the saved value is skipped on load.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("NodeType", "NodeKey", "NodeName", "IsStartNode", "Consume", "IsRepeatConsume", "IsRepeatedly", "AddExtraTips", "NextMapKey", "DisplayChecks", "TriggerChecks", "OptionsDatas", "serializationData")]
    public class ES3UserType_MOD_Data_MapNodeUnit : ES3ComponentType
    {
        /// <summary>
        /// Null until the constructor runs; the array handler below reads it once, when the array
        /// handler is constructed.
        /// </summary>
        public static ES3Type Instance;
        public ES3UserType_MOD_Data_MapNodeUnit() : base(typeof(MOD_Data_MapNodeUnit)) { Instance = this;priority = 1;}

		
		/// <summary>
		/// The cast is unchecked. NodeName and AddExtraTips share the
		/// ES3UserType_LocalizationKeyData handler, and the three list fields look up their handler
		/// by type on every write.
		/// </summary>
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (MOD_Data_MapNodeUnit)obj;
			
			writer.WriteProperty("NodeType", instance.NodeType, ES3Type_enum.Instance);
			writer.WriteProperty("NodeKey", instance.NodeKey, ES3Type_string.Instance);
			writer.WriteProperty("NodeName", instance.NodeName, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("IsStartNode", instance.IsStartNode, ES3Type_bool.Instance);
			writer.WriteProperty("Consume", instance.Consume, ES3Type_int.Instance);
			writer.WriteProperty("IsRepeatConsume", instance.IsRepeatConsume, ES3Type_bool.Instance);
			writer.WriteProperty("IsRepeatedly", instance.IsRepeatedly, ES3Type_bool.Instance);
			writer.WriteProperty("AddExtraTips", instance.AddExtraTips, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("NextMapKey", instance.NextMapKey, ES3Type_string.Instance);
			writer.WriteProperty("DisplayChecks", instance.DisplayChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
			writer.WriteProperty("TriggerChecks", instance.TriggerChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
			writer.WriteProperty("OptionsDatas", instance.OptionsDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MapOptionsData>)));
		}

		/// <summary>
		/// Fields are assigned in the order the data holds them, not the order of the writes; a
		/// field whose name is missing from the data keeps its current value.
		/// </summary>
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD_Data_MapNodeUnit)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "NodeType":
						instance.NodeType = reader.Read<EMapNodeType>(ES3Type_enum.Instance);
						break;
					case "NodeKey":
						instance.NodeKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "NodeName":
						instance.NodeName = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "IsStartNode":
						instance.IsStartNode = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
						instance.DisplayChecks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "TriggerChecks":
						instance.TriggerChecks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "OptionsDatas":
						instance.OptionsDatas = reader.Read<System.Collections.Generic.List<MapOptionsData>>();
						break;
					// Skips the value of an unknown name so the next name in the stream is read
					// from the right position.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3UserType_MOD_Data_MapNodeUnitArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built from the element handler's Instance as it is now, so
		/// ES3UserType_MOD_Data_MapNodeUnit must be constructed first or null is passed.
		/// </summary>
		public ES3UserType_MOD_Data_MapNodeUnitArray() : base(typeof(MOD_Data_MapNodeUnit[]), ES3UserType_MOD_Data_MapNodeUnit.Instance)
		{
			Instance = this;
		}
	}
}
