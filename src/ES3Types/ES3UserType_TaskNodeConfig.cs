/*
 * Serializes TaskNodeConfig for Easy Save 3 as seven named properties: keys, two localized texts,
 * guide rooms, an endpoint flag and the keys of target nodes. Lists are written with serializers
 * from the type manager and read with serializers inferred from their generic argument. Simple
 * fields use fixed built-in types. The fill overload of ReadObject assigns by name, and the
 * creating overload starts from a new TaskNodeConfig.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("NodeKey", "NodeName", "Description", "ChainKey", "GuideRooms", "IsEndpoint", "TargetNodeKeys")]
	public class ES3UserType_TaskNodeConfig : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_TaskNodeConfig() : base(typeof(TaskNodeConfig)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (TaskNodeConfig)obj;
			
			writer.WriteProperty("NodeKey", instance.NodeKey, ES3Type_string.Instance);
			// NodeName and Description both go through ES3UserType_LocalizationKeyData.Instance,
			// which must be set before writing.
			writer.WriteProperty("NodeName", instance.NodeName, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("Description", instance.Description, ES3UserType_LocalizationKeyData.Instance);
			// ChainKey is stored on each node as its own string; nothing here checks it against
			// the TaskChainConfig holding the node.
			writer.WriteProperty("ChainKey", instance.ChainKey, ES3Type_string.Instance);
			// GuideRooms holds TaskRoomTipData, whose own user type is
			// ES3UserType_TaskRoomTipData.
			writer.WriteProperty("GuideRooms", instance.GuideRooms, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<TaskRoomTipData>)));
			writer.WriteProperty("IsEndpoint", instance.IsEndpoint, ES3Type_bool.Instance);
			// TargetNodeKeys is saved as plain strings; the keys are not resolved to nodes here.
			writer.WriteProperty("TargetNodeKeys", instance.TargetNodeKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<System.String>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (TaskNodeConfig)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "NodeKey":
						instance.NodeKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "NodeName":
						instance.NodeName = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Description":
						instance.Description = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "ChainKey":
						instance.ChainKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "GuideRooms":
						// Assignment replaces the whole GuideRooms list with the one read from the
						// stream.
						instance.GuideRooms = reader.Read<List<TaskRoomTipData>>();
						break;
					case "IsEndpoint":
						instance.IsEndpoint = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TargetNodeKeys":
						// The reader infers the List<string> serializer from the generic argument,
						// matching the type the write side looked up.
						instance.TargetNodeKeys = reader.Read<List<System.String>>();
						break;
					default:
						// Unmatched names are skipped so other properties still load.
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Fields missing from the stream keep their TaskNodeConfig constructor defaults.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new TaskNodeConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_TaskNodeConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_TaskNodeConfigArray() : base(typeof(TaskNodeConfig[]), ES3UserType_TaskNodeConfig.Instance)
		{
			Instance = this;
		}
	}
}
