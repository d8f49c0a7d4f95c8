/*
 * Saves and loads TaskChainConfig, made of a chain key, a localized name and a list of
 * TaskNodeConfig nodes, for Easy Save 3. The nodes go through a list serializer, and
 * TaskNodeConfig has its own user type in this group. Writing one chain therefore nests its nodes
 * and, inside them, their room tips.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ChainKey", "ChainName", "Nodes")]
	public class ES3UserType_TaskChainConfig : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_TaskChainConfig() : base(typeof(TaskChainConfig)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (TaskChainConfig)obj;
			
			writer.WriteProperty("ChainKey", instance.ChainKey, ES3Type_string.Instance);
			// ChainName uses ES3UserType_LocalizationKeyData.Instance, which must be constructed
			// before this runs.
			writer.WriteProperty("ChainName", instance.ChainName, ES3UserType_LocalizationKeyData.Instance);
			// The serializer for List<TaskNodeConfig> is fetched from the type manager on each
			// write.
			writer.WriteProperty("Nodes", instance.Nodes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<TaskNodeConfig>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (TaskChainConfig)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ChainKey":
						instance.ChainKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ChainName":
						instance.ChainName = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Nodes":
						// Replaces Nodes with the list read rather than adding to any list already
						// on the instance.
						instance.Nodes = reader.Read<List<TaskNodeConfig>>();
						break;
					default:
						// Names other than the three above are skipped, leaving the matching
						// fields as they were.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new TaskChainConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_TaskChainConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on ES3UserType_TaskChainConfig being constructed first, since its Instance is
		/// read here.
		/// </summary>
		public ES3UserType_TaskChainConfigArray() : base(typeof(TaskChainConfig[]), ES3UserType_TaskChainConfig.Instance)
		{
			Instance = this;
		}
	}
}
