/*
 * Saves and loads MOD.Item_AddTraitOption with Easy Save as three properties: Traits as a
 * MOD.NameToIdList, the flag IsDefaultSleep and SourceKey. Traits is handled by the NameToIdList
 * user type in both directions. The creating ReadObject fills a new option through the
 * name-matching overload.
 */
using ES3Internal;
using System;

namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Traits", "IsDefaultSleep", "SourceKey"})]
	public class ES3UserType_MOD_Item_AddTraitOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Item_AddTraitOption() : base(typeof(MOD.Item_AddTraitOption)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Item_AddTraitOption)obj;

			// The NameToIdList handler's static Instance is read at call time, so that handler
			// must be constructed before this one is used.
			writer.WriteProperty("Traits", instance.Traits, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("IsDefaultSleep", instance.IsDefaultSleep, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Item_AddTraitOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Traits":
						instance.Traits = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "IsDefaultSleep":
						instance.IsDefaultSleep = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unknown names are skipped so the known fields still load.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Item_AddTraitOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
