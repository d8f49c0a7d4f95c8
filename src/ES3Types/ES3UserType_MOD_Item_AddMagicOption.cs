/*
 * Serialises MOD.Item_AddMagicOption with Easy Save as five properties: Magic as a MOD.NameToId
 * record, the flags IsRemove and IsRandom, the int RandomCount and SourceKey. Magic is passed to
 * the NameToId user type in both directions. Loading builds a new option and assigns only the
 * fields named in the save.
 */
using ES3Internal;
using System;

namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Magic", "IsRemove", "IsRandom", "RandomCount", "SourceKey"})]
	public class ES3UserType_MOD_Item_AddMagicOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Item_AddMagicOption() : base(typeof(MOD.Item_AddMagicOption)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Item_AddMagicOption)obj;

			// ES3UserType_MOD_NameToId.Instance is read when this call runs, so the NameToId
			// handler must already be constructed.
			writer.WriteProperty("Magic", instance.Magic, ES3UserType_MOD_NameToId.Instance);
			writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
			writer.WriteProperty("IsRandom", instance.IsRandom, ES3Type_bool.Instance);
			writer.WriteProperty("RandomCount", instance.RandomCount, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Item_AddMagicOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Magic":
						instance.Magic = reader.Read<MOD.NameToId>(ES3UserType_MOD_NameToId.Instance);
						break;
					case "IsRemove":
						instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
						// Skipping unknown names lets saves with extra properties still load.
						reader.Skip();
						break;
				}
			}
		}

		// A missing Magic entry leaves the field as the constructor set it.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Item_AddMagicOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
