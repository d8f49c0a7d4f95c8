/*
 * Saves and loads MOD.Item_RandomAddMagicOption through Easy Save 3 as a list of ints under
 * MagicPool and a string under SourceKey. Writing, reading into an existing object and reading
 * into a new one all follow the same name-keyed scheme.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"MagicPool", "SourceKey"})]
	public class ES3UserType_MOD_Item_RandomAddMagicOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_RandomAddMagicOption() : base(typeof(MOD.Item_RandomAddMagicOption)){Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Item_RandomAddMagicOption)obj;
			
			// The List<int> serialiser is looked up through ES3TypeMgr on every write, rather than
			// taken from a static Instance field like the string serialiser.
			writer.WriteProperty("MagicPool", instance.MagicPool, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Item_RandomAddMagicOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "MagicPool":
						// No ES3Type is passed, so the reader resolves the List<int> serialiser
						// from the generic argument. The list read here replaces the field instead
						// of being merged into an existing list.
						instance.MagicPool = reader.Read<System.Collections.Generic.List<System.Int32>>();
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
			var instance = new MOD.Item_RandomAddMagicOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_RandomAddMagicOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_RandomAddMagicOptionArray() : base(typeof(MOD.Item_RandomAddMagicOption[]), ES3UserType_MOD_Item_RandomAddMagicOption.Instance)
		{
			Instance = this;
		}
	}
}
