/*
 * Persists MOD.Item_ToGameFuntionOption through Easy Save 3 as a string ModuleKey, a list of
 * GamePlayEvent.BaseOption under Opts and a string SourceKey. The list's entries are handled by
 * whatever serialiser ES3TypeMgr supplies for that list type.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"ModuleKey", "Opts", "SourceKey"})]
	public class ES3UserType_MOD_Item_ToGameFuntionOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_ToGameFuntionOption() : base(typeof(MOD.Item_ToGameFuntionOption)){Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Item_ToGameFuntionOption)obj;
			
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			// The serialiser is resolved from the declared type List<GamePlayEvent.BaseOption>,
			// passed through typeof, not from the runtime type of the list instance.
			writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Item_ToGameFuntionOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Opts":
						// Assigns the list read from the data in place of any existing Opts. Its
						// entries come back as whatever the list serialiser produces for
						// BaseOption elements.
						instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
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
			var instance = new MOD.Item_ToGameFuntionOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_ToGameFuntionOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_ToGameFuntionOptionArray() : base(typeof(MOD.Item_ToGameFuntionOption[]), ES3UserType_MOD_Item_ToGameFuntionOption.Instance)
		{
			Instance = this;
		}
	}
}
