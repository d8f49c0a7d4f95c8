/*
 * Lets Easy Save 3 store GamePlayEvent.OptionData: two localization keys, an icon texture
 * reference, two name-to-id lists, and lists of checks and option functions. Nested values go
 * through other user-type serializers by their static Instance, while the generic lists get their
 * serializer from ES3TypeMgr by list type. Reading matches keys by name, skips unknown ones and
 * fills the object in place; the new-object overload and the array type both route through that
 * one switch.
 */
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Localization_Description", "Localization_OptionTip", "Button_IconTip", "TraitLocks", "TraitAwards", "Checks", "ConfigFuncs", "Funcs")]
	public class ES3UserType_GamePlayEvent_OptionData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OptionData() : base(typeof(GamePlayEvent.OptionData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.OptionData)obj;
			// Both localization fields share the LocalizationKeyData serializer. Each nested
			// serializer's Instance must be set before this runs.
			writer.WriteProperty("Localization_Description", instance.Localization_Description, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("Localization_OptionTip", instance.Localization_OptionTip, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("Button_IconTip", instance.Button_IconTip, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("TraitLocks", instance.TraitLocks, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("TraitAwards", instance.TraitAwards, ES3UserType_MOD_NameToIdList.Instance);
			// List serializers are looked up on every write from the list's type, so no static
			// Instance is needed for them.
			writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BaseBranchCheck>)));
			writer.WriteProperty("ConfigFuncs", instance.ConfigFuncs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.OptionData)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "Localization_Description":
						instance.Localization_Description = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Localization_OptionTip":
						instance.Localization_OptionTip = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Button_IconTip":
						instance.Button_IconTip = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "TraitLocks":
						instance.TraitLocks = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "TraitAwards":
						instance.TraitAwards = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "Checks":
						// No serializer is passed here, so the reader resolves one from the
						// generic list type itself.
						instance.Checks = reader.Read<List<BaseBranchCheck>>();
						break;
					case "ConfigFuncs":
						instance.ConfigFuncs = reader.Read<List<GamePlayEvent.BaseOption>>();
						break;
					case "Funcs":
						// Funcs is a list of the IOptionFunction interface type and is resolved
						// the same way from its list type.
						instance.Funcs = reader.Read<List<GamePlayEvent.IOptionFunction>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.OptionData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_OptionDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OptionDataArray() : base(typeof(GamePlayEvent.OptionData[]), ES3UserType_GamePlayEvent_OptionData.Instance)
		{
			Instance = this;
		}
	}
}
