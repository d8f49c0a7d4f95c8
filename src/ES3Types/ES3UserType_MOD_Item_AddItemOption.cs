/*
 * Saves and loads MOD.Item_AddItemOption with Easy Save as six properties: Items as a list of
 * ints, the flags IsRemove, IsSelf and IsRandom, the int RandomCount and SourceKey. WriteObject
 * writes every field. The filling ReadObject sets each field whose name appears in the save, and
 * the creating overload supplies a new option for it to fill.
 */
using ES3Internal;
using System;
using System.Collections.Generic;

namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Items", "IsRemove", "IsSelf", "IsRandom", "RandomCount", "SourceKey"})]
	public class ES3UserType_MOD_Item_AddItemOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Item_AddItemOption() : base(typeof(MOD.Item_AddItemOption)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Item_AddItemOption)obj;

			// The int list handler is resolved through ES3TypeMgr by its generic type on each
			// write.
			writer.WriteProperty("Items", instance.Items, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
			writer.WriteProperty("IsSelf", instance.IsSelf, ES3Type_bool.Instance);
			writer.WriteProperty("IsRandom", instance.IsRandom, ES3Type_bool.Instance);
			// RandomCount is saved whatever IsRandom holds; this handler stores the two
			// independently.
			writer.WriteProperty("RandomCount", instance.RandomCount, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Item_AddItemOption)obj;
			// Assignment follows the order of names in the save, and a name that appears twice
			// ends with its last value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Items":
						instance.Items = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "IsRemove":
						instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsSelf":
						instance.IsSelf = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsRandom":
						instance.IsRandom = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RandomCount":
						instance.RandomCount = reader.Read<System.Int32>(ES3Type_int.Instance);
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

		// Properties the save lacks leave the new option's constructor values unchanged.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Item_AddItemOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
