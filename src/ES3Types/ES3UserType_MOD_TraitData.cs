/*
 * Saves and loads MOD.TraitData with Easy Save 3 as fifteen named properties. The fields are plain
 * values, localization keys, three nested TraitEventData objects, two trigger lists and two
 * InterludeExtraData objects. The three event fields go through ES3UserType_MOD_TraitEventData, so
 * saving one trait also writes each event's options and triggers. Reading matches stored names to
 * fields and skips the rest. The array type wraps the element serializer for TraitData[].
 */
namespace ES3Types
{
	/// <summary>
	/// The names listed here, in WriteObject and in ReadObject must stay identical strings,
	/// CanRepeate included, because stored data is matched on them.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Id", "IsCanCreateGet", "Type", "CanRepeate", "TriggerLimit", "Localization_Name", "Localization_Des", "CreateEvent", "WakeEvent", "SleepyEvent", "ConceptTraitTriggerDatas", "CrazyTraitTriggerDatas", "ActiveToHideCustom", "HideToActiveCustom", "EditorSheetKey"})]
	public class ES3UserType_MOD_TraitData : ES3ObjectType
	{
		// Set when the constructor runs; the TraitData array serializer reads it as its element
		// serializer.
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitData() : base(typeof(MOD.TraitData)){Instance = this; priority = 1;}

		// Localization_Name and Localization_Des share one serializer type and are told apart only
		// by their keys, so swapping a key here would swap the two values on the next load.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitData)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("IsCanCreateGet", instance.IsCanCreateGet, ES3Type_bool.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("CanRepeate", instance.CanRepeate, ES3Type_bool.Instance);
			writer.WriteProperty("TriggerLimit", instance.TriggerLimit, ES3Type_int.Instance);
			writer.WriteProperty("Localization_Name", instance.Localization_Name, ES3UserType_LocalizationTraitKeyData.Instance);
			writer.WriteProperty("Localization_Des", instance.Localization_Des, ES3UserType_LocalizationTraitKeyData.Instance);
			// CreateEvent, WakeEvent and SleepyEvent each write a complete nested TraitEventData
			// through its own serializer, which in turn writes its option and trigger lists.
			writer.WriteProperty("CreateEvent", instance.CreateEvent, ES3UserType_MOD_TraitEventData.Instance);
			writer.WriteProperty("WakeEvent", instance.WakeEvent, ES3UserType_MOD_TraitEventData.Instance);
			writer.WriteProperty("SleepyEvent", instance.SleepyEvent, ES3UserType_MOD_TraitEventData.Instance);
			// The list serializer is resolved from ES3TypeMgr by the closed generic type rather
			// than taken from a static Instance.
			writer.WriteProperty("ConceptTraitTriggerDatas", instance.ConceptTraitTriggerDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ConceptTraitTriggerData>)));
			writer.WriteProperty("CrazyTraitTriggerDatas", instance.CrazyTraitTriggerDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.CrazyTraitTriggerData>)));
			writer.WriteProperty("ActiveToHideCustom", instance.ActiveToHideCustom, ES3UserType_MOD_InterludeExtraData.Instance);
			writer.WriteProperty("HideToActiveCustom", instance.HideToActiveCustom, ES3UserType_MOD_InterludeExtraData.Instance);
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		// Populates an existing TraitData: each stored property is assigned by name, and any field
		// missing from the data keeps its current value. Example: data containing only Id and
		// TriggerLimit overwrites those two ints and leaves the thirteen other fields unchanged.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitData)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsCanCreateGet":
						instance.IsCanCreateGet = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<MOD.ETraitType>(ES3Type_enum.Instance);
						break;
					case "CanRepeate":
						instance.CanRepeate = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TriggerLimit":
						instance.TriggerLimit = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Localization_Name":
						instance.Localization_Name = reader.Read<LocalizationTraitKeyData>(ES3UserType_LocalizationTraitKeyData.Instance);
						break;
					case "Localization_Des":
						instance.Localization_Des = reader.Read<LocalizationTraitKeyData>(ES3UserType_LocalizationTraitKeyData.Instance);
						break;
					case "CreateEvent":
						instance.CreateEvent = reader.Read<MOD.TraitEventData>(ES3UserType_MOD_TraitEventData.Instance);
						break;
					case "WakeEvent":
						instance.WakeEvent = reader.Read<MOD.TraitEventData>(ES3UserType_MOD_TraitEventData.Instance);
						break;
					case "SleepyEvent":
						instance.SleepyEvent = reader.Read<MOD.TraitEventData>(ES3UserType_MOD_TraitEventData.Instance);
						break;
					case "ConceptTraitTriggerDatas":
						instance.ConceptTraitTriggerDatas = reader.Read<System.Collections.Generic.List<MOD.ConceptTraitTriggerData>>();
						break;
					case "CrazyTraitTriggerDatas":
						instance.CrazyTraitTriggerDatas = reader.Read<System.Collections.Generic.List<MOD.CrazyTraitTriggerData>>();
						break;
					case "ActiveToHideCustom":
						instance.ActiveToHideCustom = reader.Read<MOD.InterludeExtraData>(ES3UserType_MOD_InterludeExtraData.Instance);
						break;
					case "HideToActiveCustom":
						instance.HideToActiveCustom = reader.Read<MOD.InterludeExtraData>(ES3UserType_MOD_InterludeExtraData.Instance);
						break;
					case "EditorSheetKey":
						instance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skipping unknown properties lets data with keys this code no longer knows
					// still load the known fields.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// The new object supplies defaults for any property absent from the data before the
		// two-argument overload fills the rest.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is read at construction, so ES3UserType_MOD_TraitData must
		/// already be constructed for a non-null Instance to be passed.
		/// </summary>
		public ES3UserType_MOD_TraitDataArray() : base(typeof(MOD.TraitData[]), ES3UserType_MOD_TraitData.Instance)
		{
			Instance = this;
		}
	}
}
