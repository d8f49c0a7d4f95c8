/*
 * Serialises MOD.Item_AddAttrMaxValueOption with Easy Save as six named properties: three enums
 * (Attribute, Skill, ExtraAttr), the text AddValue, the flag IsRemove and the string SourceKey.
 * WriteObject writes them in the attribute's order. Loading creates a new option and then sets
 * only the fields whose names the save contains.
 */
using ES3Internal;
using System;

namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Attribute", "Skill", "ExtraAttr", "AddValue", "IsRemove", "SourceKey"})]
	public class ES3UserType_MOD_Item_AddAttrMaxValueOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Item_AddAttrMaxValueOption() : base(typeof(MOD.Item_AddAttrMaxValueOption)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Item_AddAttrMaxValueOption)obj;

			// All three enum fields share ES3Type_enum; on load, each field's concrete enum type
			// comes only from the type argument given to Read.
			writer.WriteProperty("Attribute", instance.Attribute, ES3Type_enum.Instance);
			writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
			writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Type_enum.Instance);
			// AddValue is stored as a string, not a number, so its text is saved and restored as
			// it stands.
			writer.WriteProperty("AddValue", instance.AddValue, ES3Type_string.Instance);
			writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Item_AddAttrMaxValueOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Attribute":
						instance.Attribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "Skill":
						instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "ExtraAttr":
						instance.ExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "AddValue":
						instance.AddValue = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsRemove":
						instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unknown property names are skipped so the remaining fields are still read.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Any property missing from the save leaves the new option's constructor value in place.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Item_AddAttrMaxValueOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
