/*
 * Saves and loads a MOD_Entity_Node component through ES3. Only Key, Data and FxList are written
 * and read back, and any other saved name is skipped. The array serializer reuses this element
 * serializer once it is constructed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"_cacheItemTips", "Key", "Data", "FxList", "_cacheBindNpc", "_isActionTipActive", "_fxObj", "serializationData"})]
	public class ES3UserType_MOD_Entity_Node : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Entity_Node() : base(typeof(global::MOD_Entity_Node))
		{ 
			Instance = this;
			priority = 1; 
		}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (global::MOD_Entity_Node)obj;
			
			// Key and FxList are stored by value, and Data by reference; the hero serializer
			// writes these same three properties the same way.
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WritePropertyByRef("Data", instance.Data);
			writer.WriteProperty("FxList", instance.FxList, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<UnityEngine.GameObject>)));
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MOD_Entity_Node)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Data":
						instance.Data = reader.Read<global::MOD_Data_BaseUnit>(ES3UserType_MOD_Data_BaseUnit.Instance);
						break;
					case "FxList":
						instance.FxList = reader.Read<System.Collections.Generic.List<UnityEngine.GameObject>>();
						break;
					// Skip consumes the value of any name other than the three above so the loop
					// stays on property boundaries.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_MOD_Entity_NodeArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Entity_NodeArray() : base(typeof(global::MOD_Entity_Node[]), ES3UserType_MOD_Entity_Node.Instance)
		{
			Instance = this;
		}
	}
}
