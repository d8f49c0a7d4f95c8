/*
 * Serializes MapNodeShowData for Easy Save 3: a localized node name through its user-type
 * serializer, and a list of BaseBranchCheck entries through whatever serializer the type manager
 * returns for that list type. Reading matches stored names and fills a newly created instance.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"NodeName", "DisplayChecks"})]
	public class ES3UserType_MapNodeShowData : ES3ObjectType
	{
		public static ES3Type Instance = null;
		public ES3UserType_MapNodeShowData() : base(typeof(global::MapNodeShowData))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MapNodeShowData)obj;
			
			writer.WriteProperty("NodeName", instance.NodeName, ES3UserType_LocalizationKeyData.Instance);
			// The element type named here is BaseBranchCheck, the same as in MapOptionsData's
			// Checks, so both lists resolve to the same registered list serializer.
			writer.WriteProperty("DisplayChecks", instance.DisplayChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::BaseBranchCheck>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MapNodeShowData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "NodeName":
						instance.NodeName = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "DisplayChecks":
						// Read without an explicit serializer; the reader resolves one for
						// List<BaseBranchCheck> from the generic argument.
						instance.DisplayChecks = reader.Read<System.Collections.Generic.List<global::BaseBranchCheck>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MapNodeShowData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MapNodeShowDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MapNodeShowDataArray() : base(typeof(global::MapNodeShowData[]), ES3UserType_MapNodeShowData.Instance)
		{
			Instance = this;
		}
	}
}
