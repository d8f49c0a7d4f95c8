/*
 * Converts MOD.Item_RemoveBuffOption to and from Easy Save 3 properties: a list of int ids, two
 * flags and a string key. WriteObject sends each member to a serialiser chosen by type. ReadObject
 * dispatches on each stored name to assign the matching member. The array class reuses the element
 * serialiser through its static Instance.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"BuffList", "RemoveHero", "RemoveSource", "SourceKey"})]
	public class ES3UserType_MOD_Item_RemoveBuffOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_RemoveBuffOption() : base(typeof(MOD.Item_RemoveBuffOption)){Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Item_RemoveBuffOption)obj;
			
			// Each WriteProperty pairs a name with a serialiser, and that name is the key
			// ReadObject switches on. Renaming one side only would make the value be skipped on
			// load.
			writer.WriteProperty("BuffList", instance.BuffList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("RemoveHero", instance.RemoveHero, ES3Type_bool.Instance);
			writer.WriteProperty("RemoveSource", instance.RemoveSource, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Item_RemoveBuffOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "BuffList":
						// Replaces BuffList with the list read from the data, so any list the
						// object held before is dropped, not merged.
						instance.BuffList = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "RemoveHero":
						instance.RemoveHero = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RemoveSource":
						instance.RemoveSource = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skip advances past the value of a property this class does not list,
						// keeping the reader aligned for the next name.
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Item_RemoveBuffOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_RemoveBuffOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_RemoveBuffOptionArray() : base(typeof(MOD.Item_RemoveBuffOption[]), ES3UserType_MOD_Item_RemoveBuffOption.Instance)
		{
			Instance = this;
		}
	}
}
