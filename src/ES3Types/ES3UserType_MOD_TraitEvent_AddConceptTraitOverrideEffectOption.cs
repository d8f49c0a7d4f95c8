/*
 * Saves and loads MOD.TraitEvent.AddConceptTraitOverrideEffectOption: a nested TraitEventData
 * stored under OverrideData, written through ES3UserType_MOD_TraitEventData so that its key,
 * options and triggers go with it, plus an int Priority. Reading assigns by name and skips unknown
 * keys. The array type wraps the element serializer.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"OverrideData", "Priority"})]
	public class ES3UserType_MOD_TraitEvent_AddConceptTraitOverrideEffectOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_AddConceptTraitOverrideEffectOption() : base(typeof(MOD.TraitEvent.AddConceptTraitOverrideEffectOption)){Instance = this; priority = 1;}

		// OverrideData is written as a complete nested object, so its own fields are stored inside
		// this property.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.AddConceptTraitOverrideEffectOption)obj;
			
			writer.WriteProperty("OverrideData", instance.OverrideData, ES3UserType_MOD_TraitEventData.Instance);
			writer.WriteProperty("Priority", instance.Priority, ES3Type_int.Instance);
		}

		// Fields not present in the data keep their current values on obj. For example, data
		// holding only Priority changes that int and leaves OverrideData as it was.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.AddConceptTraitOverrideEffectOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "OverrideData":
						instance.OverrideData = reader.Read<MOD.TraitEventData>(ES3UserType_MOD_TraitEventData.Instance);
						break;
					case "Priority":
						instance.Priority = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Properties missing from the data keep the defaults of the newly constructed option.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.AddConceptTraitOverrideEffectOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_AddConceptTraitOverrideEffectOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element serializer's Instance when this constructor runs, so that serializer
		/// must be constructed first.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_AddConceptTraitOverrideEffectOptionArray() : base(typeof(MOD.TraitEvent.AddConceptTraitOverrideEffectOption[]), ES3UserType_MOD_TraitEvent_AddConceptTraitOverrideEffectOption.Instance)
		{
			Instance = this;
		}
	}
}
