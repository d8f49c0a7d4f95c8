/*
 * Saves and loads MOD.TraitEvent.AddItemOption, whose one field, Items, is a list of ints. The
 * list serializer is looked up from ES3TypeMgr on write and inferred from the generic argument on
 * read. The array type reuses this serializer for AddItemOption[].
 */
namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Items"})]
	public class ES3UserType_MOD_TraitEvent_AddItemOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_AddItemOption() : base(typeof(MOD.TraitEvent.AddItemOption)){Instance = this; priority = 1;}

		// The List<int> serializer comes from ES3TypeMgr each time this method runs.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.AddItemOption)obj;
			
			writer.WriteProperty("Items", instance.Items, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
		}

		// Items is replaced by the list read from data; when the key is absent, the current list
		// stays in place, and unknown keys are skipped.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.AddItemOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Items":
						instance.Items = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// The new option's own Items value stands if the data has no Items key.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.AddItemOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_AddItemOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on the element serializer's Instance having been set before this runs.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_AddItemOptionArray() : base(typeof(MOD.TraitEvent.AddItemOption[]), ES3UserType_MOD_TraitEvent_AddItemOption.Instance)
		{
			Instance = this;
		}
	}
}
