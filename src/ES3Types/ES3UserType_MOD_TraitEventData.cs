/*
 * Saves and loads MOD.TraitEventData: one localization key and two option and trigger lists,
 * written and read by property name. Both TraitData's three event fields and
 * AddConceptTraitOverrideEffectOption's OverrideData serialize through this class's Instance.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Localization_Functin", "Inherent", "Triggers"})]
	public class ES3UserType_MOD_TraitEventData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEventData() : base(typeof(MOD.TraitEventData)){Instance = this; priority = 1;}

		// Inherent and Triggers get their list serializers from ES3TypeMgr; the lists' element
		// types are MOD.TraitEvent.BaseTraitOption and the nested TriggerFunctionData.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEventData)obj;
			
			// The key keeps the spelling Localization_Functin so that it matches the case label in
			// ReadObject.
			writer.WriteProperty("Localization_Functin", instance.Localization_Functin, ES3UserType_LocalizationTraitKeyData.Instance);
			writer.WriteProperty("Inherent", instance.Inherent, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.TraitEvent.BaseTraitOption>)));
			writer.WriteProperty("Triggers", instance.Triggers, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.TraitEventData.TriggerFunctionData>)));
		}

		// Any property absent from the data leaves the matching field of obj unchanged, and
		// unknown names are skipped.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEventData)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Localization_Functin":
						instance.Localization_Functin = reader.Read<LocalizationTraitKeyData>(ES3UserType_LocalizationTraitKeyData.Instance);
						break;
					case "Inherent":
						instance.Inherent = reader.Read<System.Collections.Generic.List<MOD.TraitEvent.BaseTraitOption>>();
						break;
					case "Triggers":
						instance.Triggers = reader.Read<System.Collections.Generic.List<MOD.TraitEventData.TriggerFunctionData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// A fresh TraitEventData provides the defaults before the shared overload fills it.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEventData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEventDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEventDataArray() : base(typeof(MOD.TraitEventData[]), ES3UserType_MOD_TraitEventData.Instance)
		{
			Instance = this;
		}
	}
}
