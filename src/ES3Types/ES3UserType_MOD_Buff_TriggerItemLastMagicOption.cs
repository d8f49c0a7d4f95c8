/*
 * Lets Easy Save 3 (ES3) save and load MOD.Buff_TriggerItemLastMagicOption objects as three named
 * properties: the int ItemId, a list of MOD.BaseBuffOption entries and the SourceKey string.
 * WriteObject emits them in that order. The one-argument ReadObject builds a fresh object and
 * passes it to the two-argument ReadObject, which fills it by name. The array serializer below
 * takes the element serializer from the static Instance field that this constructor sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's managed code stripping from removing this class, which nothing in
	/// this file references directly.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"ItemId", "Opts","SourceKey"})]
	public class ES3UserType_MOD_Buff_TriggerItemLastMagicOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_TriggerItemLastMagicOption() : base(typeof(MOD.Buff_TriggerItemLastMagicOption))
		{ 
            Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_TriggerItemLastMagicOption)obj;
			
			writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
			// The list serializer is fetched from ES3TypeMgr on every write rather than from a
			// cached Instance field.
			writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.BaseBuffOption>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_TriggerItemLastMagicOption)obj;
			// Properties are matched by name, so their order in the saved data does not matter,
			// and a property absent from the data leaves that field as the new instance had it.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ItemId":
						instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Opts":
						instance.Opts = reader.Read<System.Collections.Generic.List<MOD.BaseBuffOption>>();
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
			var instance = new MOD.Buff_TriggerItemLastMagicOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_TriggerItemLastMagicOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element serializer's static Instance at construction time, so the element type
		/// has to be constructed first for a non-null value to be passed.
		/// </summary>
		public ES3UserType_MOD_Buff_TriggerItemLastMagicOptionArray() : base(typeof(MOD.Buff_TriggerItemLastMagicOption[]), ES3UserType_MOD_Buff_TriggerItemLastMagicOption.Instance)
		{
			Instance = this;
		}
	}
}
