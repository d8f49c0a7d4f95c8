/*
 * An Easy Save 3 serializer for the global MythicalData type, which has a single stored property,
 * MythicalItemList. On write the list serializer is looked up from ES3TypeMgr by its generic type.
 * On read it is inferred from the generic argument to Read.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"MythicalItemList"})]
	public class ES3UserType_MythicalData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MythicalData() : base(typeof(global::MythicalData)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MythicalData)obj;
			
			// Each element of the list is written through whatever serializer ES3 resolves for
			// MOD_Dynamic_MythicalItem.
			writer.WriteProperty("MythicalItemList", instance.MythicalItemList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<global::MOD_Dynamic_MythicalItem>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MythicalData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "MythicalItemList":
						// The list read here replaces the field outright rather than being
						// appended to an existing list.
						instance.MythicalItemList = reader.Read<System.Collections.Generic.List<global::MOD_Dynamic_MythicalItem>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// If the data lacks MythicalItemList, the returned object keeps whatever the
			// parameterless constructor assigns to it.
			var instance = new global::MythicalData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MythicalDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Requires ES3UserType_MythicalData.Instance to be set before this array type is built.
		/// </summary>
		public ES3UserType_MythicalDataArray() : base(typeof(global::MythicalData[]), ES3UserType_MythicalData.Instance)
		{
			Instance = this;
		}
	}
}
