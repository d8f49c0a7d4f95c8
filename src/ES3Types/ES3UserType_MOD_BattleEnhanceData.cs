/*
 * Persists a BattleEnhanceData with Easy Save 3: its Id, both localized descriptions, both option
 * lists and the sheet key. BaseOpts and AdvanceOpts have the same element type, so both are
 * written with the List<BaseBattleEnhanceOption> serializer from the type manager and loaded
 * through the generic list read.
 */
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Id", "BaseDesc", "BaseOpts", "AdvanceDesc", "AdvanceOpts", "EditorSheetKey")]
	public class ES3UserType_MOD_BattleEnhanceData : ES3ObjectType
	{
		public static ES3Type Instance;

		/// <summary>
		/// At startup the element serializer must be constructed before the array serializer, since
		/// the array serializer reads this Instance in its own constructor.
		/// </summary>
		public ES3UserType_MOD_BattleEnhanceData() : base(typeof(MOD.BattleEnhanceData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.BattleEnhanceData)obj;
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("BaseDesc", instance.BaseDesc, ES3UserType_LocalizationBattleEnhanceKeyData.Instance);
			writer.WriteProperty("BaseOpts", instance.BaseOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.BaseBattleEnhanceOption>)));
			writer.WriteProperty("AdvanceDesc", instance.AdvanceDesc, ES3UserType_LocalizationBattleEnhanceKeyData.Instance);
			writer.WriteProperty("AdvanceOpts", instance.AdvanceOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.BaseBattleEnhanceOption>)));
			// EditorSheetKey is read-only in the inspector, yet it is still saved and restored
			// here.
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.BattleEnhanceData)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "Id":
						instance.Id = reader.Read<int>(ES3Type_int.Instance);
						break;
					case "BaseDesc":
						instance.BaseDesc = reader.Read<LocalizationBattleEnhanceKeyData>(ES3UserType_LocalizationBattleEnhanceKeyData.Instance);
						break;
					case "BaseOpts":
						// The loaded list replaces the empty list created by the field
						// initializer; it is not merged into it.
						instance.BaseOpts = reader.Read<List<MOD.BaseBattleEnhanceOption>>();
						break;
					case "AdvanceDesc":
						instance.AdvanceDesc = reader.Read<LocalizationBattleEnhanceKeyData>(ES3UserType_LocalizationBattleEnhanceKeyData.Instance);
						break;
					case "AdvanceOpts":
						instance.AdvanceOpts = reader.Read<List<MOD.BaseBattleEnhanceOption>>();
						break;
					case "EditorSheetKey":
						instance.EditorSheetKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Data without BaseOpts or AdvanceOpts leaves those lists empty from their
			// initializers, and a missing Id stays 0.
			var instance = new MOD.BattleEnhanceData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_BattleEnhanceDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BattleEnhanceDataArray() : base(typeof(MOD.BattleEnhanceData[]), ES3UserType_MOD_BattleEnhanceData.Instance)
		{
			Instance = this;
		}
	}
}
