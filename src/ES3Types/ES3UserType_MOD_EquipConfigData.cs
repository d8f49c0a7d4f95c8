/*
 * Serializes equipment configuration data as a plain object rather than a component: WriteObject
 * stores its equip type, confirmation popup settings, descriptions, info entries, attribute and
 * skill change lists, and defense data by key. Reading either fills an instance the caller passes
 * in or builds a new one. The overload without a target creates the object and delegates to the
 * filling overload, so both paths share one switch.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MOD;


namespace ES3Types
{
	/// <summary>
	/// Preserve stops Unity's managed code stripping from removing this serializer.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("EquipType", "ShowConfirmEquipPopup", "ConfirmEquipDesc", "InfoDatas", "EnableOverrideDesc", "OverrideDesc", "Arrts", "Skills", "Def")]
	public class ES3UserType_MOD_EquipConfigData : ES3ObjectType
	{
		/// <summary>
		/// Set by the constructor and handed to the array serializer as its element type.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_MOD_EquipConfigData() : base(typeof(MOD.EquipConfigData)){Instance = this; priority = 1;}


		/// <summary>
		/// Writes nine keyed properties in a fixed order; reading does not depend on that order.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.EquipConfigData)obj;
			
		
			writer.WriteProperty("EquipType", instance.EquipType, ES3Type_enum.Instance);
			writer.WriteProperty("ShowConfirmEquipPopup", instance.ShowConfirmEquipPopup, ES3Type_bool.Instance);
			// Both description fields are written through the LocalizationItemKeyData user type,
			// so their inner fields follow that serializer.
			writer.WriteProperty("ConfirmEquipDesc", instance.ConfirmEquipDesc, ES3UserType_LocalizationItemKeyData.Instance);
			writer.WriteProperty("InfoDatas", instance.InfoDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ItemConfigInfoData>)));
			writer.WriteProperty("EnableOverrideDesc", instance.EnableOverrideDesc, ES3Type_bool.Instance);
			writer.WriteProperty("OverrideDesc", instance.OverrideDesc, ES3UserType_LocalizationItemKeyData.Instance);
			// The key Arrts matches the field name as it stands; the read case uses the same
			// spelling.
			writer.WriteProperty("Arrts", instance.Arrts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ChangeAttrData>)));
			writer.WriteProperty("Skills", instance.Skills, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ChangeSkillData>)));
			writer.WriteProperty("Def", instance.Def, ES3UserType_MOD_DefenseData.Instance);
        }

		/// <summary>
		/// Fills an existing object key by key; fields with no key in the save keep their current
		/// values.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.EquipConfigData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "EquipType":
						instance.EquipType = reader.Read<MOD.EEquipType>(ES3Type_enum.Instance);
						break;
					case "ShowConfirmEquipPopup":
						instance.ShowConfirmEquipPopup = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ConfirmEquipDesc":
						instance.ConfirmEquipDesc = reader.Read<global::LocalizationItemKeyData>(ES3UserType_LocalizationItemKeyData.Instance);
						break;
					case "InfoDatas":
						instance.InfoDatas = reader.Read<System.Collections.Generic.List<MOD.ItemConfigInfoData>>();
						break;
					case "EnableOverrideDesc":
						instance.EnableOverrideDesc = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "OverrideDesc":
						instance.OverrideDesc = reader.Read<global::LocalizationItemKeyData>(ES3UserType_LocalizationItemKeyData.Instance);
						break;
					case "Arrts":
						instance.Arrts = reader.Read<System.Collections.Generic.List<MOD.ChangeAttrData>>();
						break;
					case "Skills":
						instance.Skills = reader.Read<System.Collections.Generic.List<MOD.ChangeSkillData>>();
						break;
					case "Def":
						// Def is read back through the DefenseData user type that WriteObject
						// used.
						instance.Def = reader.Read<MOD.DefenseData>(ES3UserType_MOD_DefenseData.Instance);
						break;
					default:
						// Skip consumes values under keys this switch does not list.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Any field the save lacks keeps the value the parameterless constructor gives it.
			var instance = new MOD.EquipConfigData();
			this.ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_EquipConfigDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes ES3UserType_MOD_EquipConfigData.Instance as the element serializer, so that type
		/// must be constructed first.
		/// </summary>
		public ES3UserType_MOD_EquipConfigDataArray() : base(typeof(MOD.EquipConfigData[]), ES3UserType_MOD_EquipConfigData.Instance)
		{
			Instance = this;
		}
	}
}
