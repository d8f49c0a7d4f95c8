/*
 * Stores a MOD_Pack_TransferMap for Easy Save 3 as one named property, List, holding
 * BaseMapNodeData entries. It restores the map by name into a newly constructed object, and an
 * array wrapper reuses the element serializer.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"List"})]
	public class ES3UserType_MOD_Pack_TransferMap : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Pack_TransferMap() : base(typeof(MOD_Pack_TransferMap)){Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD_Pack_TransferMap)obj;
			
			// The list serializer is looked up per write from the type manager by the closed
			// generic type.
			writer.WriteProperty("List", instance.List, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseMapNodeData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD_Pack_TransferMap)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "List":
						// Reads without an explicit serializer; the list type comes from the
						// generic argument.
						instance.List = reader.Read<System.Collections.Generic.List<BaseMapNodeData>>();
						break;
					default:
						// Any other saved name is skipped, so List keeps its constructor value if
						// it is absent.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD_Pack_TransferMap();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Pack_TransferMapArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Uses the element Instance current at construction, so the element type must be
		/// registered first.
		/// </summary>
		public ES3UserType_MOD_Pack_TransferMapArray() : base(typeof(MOD_Pack_TransferMap[]), ES3UserType_MOD_Pack_TransferMap.Instance)
		{
			Instance = this;
		}
	}
}
