/*
 * Persists a BattleRandomEventData with Easy Save 3: the Id, the localized name and description,
 * the once-per-battle flag, the check and effect lists and the sheet key. Scalars and keys are
 * written with explicit serializers and the two lists through type-manager lookups. Reading
 * matches stored names in any order, assigns the matches and skips the rest. The array type
 * handles BattleRandomEventData[] through the object type's Instance.
 */
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Id", "Name", "Desc", "DisposableInBattle", "CheckList", "EventEffects", "EditorSheetKey")]
	public class ES3UserType_MOD_BattleRandomEventData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BattleRandomEventData() : base(typeof(MOD.BattleRandomEventData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.BattleRandomEventData)obj;
			// Id and DisposableInBattle are virtual properties, so their values go through any
			// subclass override.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("Name", instance.Name, ES3UserType_LocalizationBattleRandomEventKeyData.Instance);
			writer.WriteProperty("Desc", instance.Desc, ES3UserType_LocalizationBattleRandomEventKeyData.Instance);
			writer.WriteProperty("DisposableInBattle", instance.DisposableInBattle, ES3Type_bool.Instance);
			writer.WriteProperty("CheckList", instance.CheckList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.BattleRandomEventBaseCheck>)));
			// The list serializer is fetched for the declared element type,
			// BattleRandomEventBaseOption, not for the runtime types of the elements.
			writer.WriteProperty("EventEffects", instance.EventEffects, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.BattleRandomEventBaseOption>)));
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.BattleRandomEventData)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "Id":
						instance.Id = reader.Read<int>(ES3Type_int.Instance);
						break;
					case "Name":
						instance.Name = reader.Read<LocalizationBattleRandomEventKeyData>(ES3UserType_LocalizationBattleRandomEventKeyData.Instance);
						break;
					case "Desc":
						instance.Desc = reader.Read<LocalizationBattleRandomEventKeyData>(ES3UserType_LocalizationBattleRandomEventKeyData.Instance);
						break;
					case "DisposableInBattle":
						instance.DisposableInBattle = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "CheckList":
						instance.CheckList = reader.Read<List<MOD.BattleRandomEventBaseCheck>>();
						break;
					case "EventEffects":
						// The loaded list replaces the empty list from the field initializer.
						instance.EventEffects = reader.Read<List<MOD.BattleRandomEventBaseOption>>();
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
			// Data without CheckList or EventEffects keeps the empty lists, and data without
			// DisposableInBattle leaves it false.
			var instance = new MOD.BattleRandomEventData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_BattleRandomEventDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BattleRandomEventDataArray() : base(typeof(MOD.BattleRandomEventData[]), ES3UserType_MOD_BattleRandomEventData.Instance)
		{
			Instance = this;
		}
	}
}
