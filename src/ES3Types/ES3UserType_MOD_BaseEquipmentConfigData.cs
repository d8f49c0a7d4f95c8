/*
 * Serializes all eight fields of BaseEquipmentConfigData with Easy Save 3. Writing goes field by
 * field: bools, localization keys and the defense block use explicit serializers, and each list
 * serializer is looked up from the type manager on every write. Reading walks the stored property
 * names and assigns each match, so the stored order does not matter. The array type wraps the
 * object type for BaseEquipmentConfigData[].
 */
using System.Collections.Generic;

namespace ES3Types
{
	/// <summary>
	/// The names in the properties attribute must match the strings in WriteObject and in the read
	/// switch; a name changed in only one place makes that field load as unknown, and it is
	/// skipped.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ShowConfirmEquipPopup", "ConfirmEquipDesc", "InfoDatas", "EnableOverrideDesc", "OverrideDesc", "Arrts", "Skills", "Def")]
	public class ES3UserType_MOD_BaseEquipmentConfigData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BaseEquipmentConfigData() : base(typeof(MOD.BaseEquipmentConfigData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.BaseEquipmentConfigData)obj;
			// Both toggles and their description keys are written every time, so a key hidden in
			// the inspector while its toggle is off still round-trips.
			writer.WriteProperty("ShowConfirmEquipPopup", instance.ShowConfirmEquipPopup, ES3Type_bool.Instance);
			writer.WriteProperty("ConfirmEquipDesc", instance.ConfirmEquipDesc, ES3UserType_LocalizationItemKeyData.Instance);
			writer.WriteProperty("InfoDatas", instance.InfoDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.ItemConfigInfoData>)));
			writer.WriteProperty("EnableOverrideDesc", instance.EnableOverrideDesc, ES3Type_bool.Instance);
			writer.WriteProperty("OverrideDesc", instance.OverrideDesc, ES3UserType_LocalizationItemKeyData.Instance);
			writer.WriteProperty("Arrts", instance.Arrts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.ChangeAttrData>)));
			writer.WriteProperty("Skills", instance.Skills, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.ChangeSkillData>)));
			writer.WriteProperty("Def", instance.Def, ES3UserType_MOD_DefenseData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.BaseEquipmentConfigData)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "ShowConfirmEquipPopup":
						instance.ShowConfirmEquipPopup = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "ConfirmEquipDesc":
						instance.ConfirmEquipDesc = reader.Read<LocalizationItemKeyData>(ES3UserType_LocalizationItemKeyData.Instance);
						break;
					case "InfoDatas":
						// This generic Read call is given no serializer and resolves the list type
						// itself, unlike the writer, which does an explicit lookup.
						instance.InfoDatas = reader.Read<List<MOD.ItemConfigInfoData>>();
						break;
					case "EnableOverrideDesc":
						instance.EnableOverrideDesc = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "OverrideDesc":
						instance.OverrideDesc = reader.Read<LocalizationItemKeyData>(ES3UserType_LocalizationItemKeyData.Instance);
						break;
					case "Arrts":
						instance.Arrts = reader.Read<List<MOD.ChangeAttrData>>();
						break;
					case "Skills":
						instance.Skills = reader.Read<List<MOD.ChangeSkillData>>();
						break;
					case "Def":
						instance.Def = reader.Read<MOD.DefenseData>(ES3UserType_MOD_DefenseData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Field initializers run first, so toggles missing from the data load as false.
			var instance = new MOD.BaseEquipmentConfigData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_BaseEquipmentConfigDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BaseEquipmentConfigDataArray() : base(typeof(MOD.BaseEquipmentConfigData[]), ES3UserType_MOD_BaseEquipmentConfigData.Instance)
		{
			Instance = this;
		}
	}
}
