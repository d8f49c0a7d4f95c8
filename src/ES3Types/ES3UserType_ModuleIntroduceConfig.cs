/*
 * Lets Easy Save 3 save and load a ModuleIntroduceConfig as thirteen keyed properties, and arrays
 * of it. Most nested values are delegated to other user serializers through their static Instance
 * fields, so those serializers must be constructed before this one is used. The three enums go
 * through the shared enum serializer, and the recommend list goes through a type lookup.
 * ReadObject assigns only the keys present and skips the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ES3Types;
using Game;
using MOD;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps this serializer through Unity's code stripping. The attribute lists the
	/// thirteen keys WriteObject writes, in the same order.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Localization_Name", "Localization_Des", "ModuleCover", "ModuleCoverReference", "Audio", "Year", "Freedom", "Duration", "Recommends", "PrefabRoleId", "ItemList", "BeforeStartConfig", "RuleDes")]
	public class ES3UserType_ModuleIntroduceConfig : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_ModuleIntroduceConfig() : base(typeof(ModuleIntroduceConfig))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ModuleIntroduceConfig) obj;

			// Localization_Name, Localization_Des and RuleDes all use the LocalizationKeyData
			// serializer.
			writer.WriteProperty("Localization_Name", instance.Localization_Name, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("Localization_Des", instance.Localization_Des, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("ModuleCover", instance.ModuleCover, ES3Type_string.Instance);
			// ModuleCover is a plain string and ModuleCoverReference a separate texture reference.
			// The two are saved independently and never derived from each other here.
			writer.WriteProperty("ModuleCoverReference", instance.ModuleCoverReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("Audio", instance.Audio, ES3UserType_AudioClipData.Instance);
			// Year, Freedom and Duration share the generic enum serializer. On read, the concrete
			// enum type comes from each Read call's type argument: EModuleYear, EModuleLimit and
			// EModuleDuration.
			writer.WriteProperty("Year", instance.Year, ES3Type_enum.Instance);
			writer.WriteProperty("Freedom", instance.Freedom, ES3Type_enum.Instance);
			writer.WriteProperty("Duration", instance.Duration, ES3Type_enum.Instance);
			// A list of EModuleRecommend enum values, with its serializer looked up by type on
			// each write.
			writer.WriteProperty("Recommends", instance.Recommends, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<EModuleRecommend>)));
			writer.WriteProperty("PrefabRoleId", instance.PrefabRoleId, ES3Type_int.Instance);
			// ItemList is written by the serializer for MOD.NameToIdList through its static
			// Instance.
			writer.WriteProperty("ItemList", instance.ItemList, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("BeforeStartConfig", instance.BeforeStartConfig, ES3UserType_BeforeModuleStartConfig.Instance);
			writer.WriteProperty("RuleDes", instance.RuleDes, ES3UserType_LocalizationKeyData.Instance);
		}

		/// <summary>
		/// Fills an existing config from whichever keys the data holds. Fields whose keys are
		/// missing keep their current values.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ModuleIntroduceConfig) obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Localization_Name":
						instance.Localization_Name = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Localization_Des":
						instance.Localization_Des = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "ModuleCover":
						instance.ModuleCover = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ModuleCoverReference":
						instance.ModuleCoverReference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "Audio":
						instance.Audio = reader.Read<AudioClipData>(ES3UserType_AudioClipData.Instance);
						break;
					case "Year":
						// The enum type given here must match the field's type. The stored value
						// is decoded as EModuleYear no matter which enum the writer used.
						instance.Year = reader.Read<EModuleYear>(ES3Type_enum.Instance);
						break;
					case "Freedom":
						instance.Freedom = reader.Read<EModuleLimit>(ES3Type_enum.Instance);
						break;
					case "Duration":
						instance.Duration = reader.Read<EModuleDuration>(ES3Type_enum.Instance);
						break;
					case "Recommends":
						instance.Recommends = reader.Read<System.Collections.Generic.List<EModuleRecommend>>();
						break;
					case "PrefabRoleId":
						instance.PrefabRoleId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ItemList":
						instance.ItemList = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "BeforeStartConfig":
						instance.BeforeStartConfig = reader.Read<BeforeModuleStartConfig>(ES3UserType_BeforeModuleStartConfig.Instance);
						break;
					case "RuleDes":
						instance.RuleDes = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					// An unrecognised key has its value skipped so reading continues with the next
					// property.
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Returns a newly constructed config filled by the overload above.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ModuleIntroduceConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array serializer for ModuleIntroduceConfig[]. It captures the object serializer's Instance
	/// when constructed.
	/// </summary>
	public class ES3UserType_ModuleIntroduceConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ModuleIntroduceConfigArray() : base(typeof(ModuleIntroduceConfig[]), ES3UserType_ModuleIntroduceConfig.Instance)
		{
			Instance = this;
		}
	}
}
