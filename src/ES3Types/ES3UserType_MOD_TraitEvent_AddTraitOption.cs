/*
 * Saves and loads MOD.TraitEvent.AddTraitOption, whose single serialized field is the int TraitId,
 * with Easy Save 3. The array type reuses this serializer's Instance for AddTraitOption[].
 */
namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"TraitId"})]
	public class ES3UserType_MOD_TraitEvent_AddTraitOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_AddTraitOption() : base(typeof(MOD.TraitEvent.AddTraitOption)){Instance = this; priority = 1;}

		// Writes TraitId as an int under the same key that ReadObject matches.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.AddTraitOption)obj;
			
			writer.WriteProperty("TraitId", instance.TraitId, ES3Type_int.Instance);
		}

		// TraitId changes only when its key is present; every other stored property is skipped.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.AddTraitOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TraitId":
						instance.TraitId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// A newly constructed option supplies TraitId's default when the data lacks the key.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.AddTraitOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_AddTraitOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element serializer's Instance during construction, so it must already be set.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_AddTraitOptionArray() : base(typeof(MOD.TraitEvent.AddTraitOption[]), ES3UserType_MOD_TraitEvent_AddTraitOption.Instance)
		{
			Instance = this;
		}
	}
}
