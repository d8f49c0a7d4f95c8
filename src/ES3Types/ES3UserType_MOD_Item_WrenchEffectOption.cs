/*
 * Serialises MOD.Item_WrenchEffectOption for Easy Save 3 as two ints, ChangeValue and MaxLayer,
 * plus a string SourceKey, and reads them back by property name.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"ChangeValue", "MaxLayer", "SourceKey"})]
	public class ES3UserType_MOD_Item_WrenchEffectOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_WrenchEffectOption() : base(typeof(MOD.Item_WrenchEffectOption)){Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Item_WrenchEffectOption)obj;
			
			// ChangeValue and MaxLayer share ES3Type_int, so each value is identified only by the
			// key written with it. These keys and the case labels in ReadObject must stay
			// identical.
			writer.WriteProperty("ChangeValue", instance.ChangeValue, ES3Type_int.Instance);
			writer.WriteProperty("MaxLayer", instance.MaxLayer, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Item_WrenchEffectOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ChangeValue":
						instance.ChangeValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "MaxLayer":
						instance.MaxLayer = reader.Read<System.Int32>(ES3Type_int.Instance);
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
			// Builds the object with its parameterless constructor before filling it. Members
			// absent from the data keep whatever that constructor sets.
			var instance = new MOD.Item_WrenchEffectOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_WrenchEffectOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_WrenchEffectOptionArray() : base(typeof(MOD.Item_WrenchEffectOption[]), ES3UserType_MOD_Item_WrenchEffectOption.Instance)
		{
			Instance = this;
		}
	}
}
