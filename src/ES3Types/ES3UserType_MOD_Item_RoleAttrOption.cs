/*
 * Serialises MOD.Item_RoleAttrOption for Easy Save 3 as a list of MOD.ChangeAttrData under Datas,
 * a flag under IsRemove and a string under SourceKey. Reading walks the stored names, assigns the
 * known ones and skips the rest.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"Datas", "IsRemove", "SourceKey"})]
	public class ES3UserType_MOD_Item_RoleAttrOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_RoleAttrOption() : base(typeof(MOD.Item_RoleAttrOption)){Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Item_RoleAttrOption)obj;
			
			// Looked up by type through ES3TypeMgr on each write, unlike the bool and string
			// serialisers, which come from their static Instance fields.
			writer.WriteProperty("Datas", instance.Datas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ChangeAttrData>)));
			writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Item_RoleAttrOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Datas":
						// Called without an explicit ES3Type, so the reader finds the serialiser
						// for List<MOD.ChangeAttrData> from the generic argument. The result
						// replaces Datas outright.
						instance.Datas = reader.Read<System.Collections.Generic.List<MOD.ChangeAttrData>>();
						break;
					case "IsRemove":
						instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Item_RoleAttrOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_RoleAttrOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_RoleAttrOptionArray() : base(typeof(MOD.Item_RoleAttrOption[]), ES3UserType_MOD_Item_RoleAttrOption.Instance)
		{
			Instance = this;
		}
	}
}
