/*
 * Saves and loads MOD.TraitEvent.ActiveBuffOption, whose only serialized field is the int BuffId,
 * through Easy Save 3. The array type reuses this serializer's Instance for ActiveBuffOption[].
 */
namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"BuffId"})]
	public class ES3UserType_MOD_TraitEvent_ActiveBuffOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_ActiveBuffOption() : base(typeof(MOD.TraitEvent.ActiveBuffOption)){Instance = this; priority = 1;}

		// Writes BuffId as an int under the key that ReadObject matches.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.ActiveBuffOption)obj;
			
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
		}

		// If the data has no BuffId, the existing value stays; every other stored property is
		// skipped.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.ActiveBuffOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// A freshly constructed option keeps its default BuffId when the data lacks that key.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.ActiveBuffOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_ActiveBuffOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance must already be set when this array serializer is
		/// constructed.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_ActiveBuffOptionArray() : base(typeof(MOD.TraitEvent.ActiveBuffOption[]), ES3UserType_MOD_TraitEvent_ActiveBuffOption.Instance)
		{
			Instance = this;
		}
	}
}
