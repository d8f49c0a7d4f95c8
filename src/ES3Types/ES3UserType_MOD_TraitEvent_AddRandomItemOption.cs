/*
 * Saves and loads MOD.TraitEvent.AddRandomItemOption with Easy Save 3: an int AddCount and an int
 * list ItemPool, each under its own key. Reading matches keys to fields and skips anything else.
 * The array type wraps this serializer for AddRandomItemOption[].
 */
namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"AddCount", "ItemPool"})]
	public class ES3UserType_MOD_TraitEvent_AddRandomItemOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_AddRandomItemOption() : base(typeof(MOD.TraitEvent.AddRandomItemOption)){Instance = this; priority = 1;}

		// AddCount uses the int serializer, and ItemPool uses a List<int> serializer resolved from
		// ES3TypeMgr.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.AddRandomItemOption)obj;
			
			writer.WriteProperty("AddCount", instance.AddCount, ES3Type_int.Instance);
			writer.WriteProperty("ItemPool", instance.ItemPool, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
		}

		// Each field is assigned only when its key appears; for example, data with just AddCount
		// leaves ItemPool as it was on obj.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.AddRandomItemOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "AddCount":
						instance.AddCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ItemPool":
						instance.ItemPool = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Missing keys fall back to the defaults of the newly constructed option.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.AddRandomItemOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_AddRandomItemOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is read here, so it must already be assigned.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_AddRandomItemOptionArray() : base(typeof(MOD.TraitEvent.AddRandomItemOption[]), ES3UserType_MOD_TraitEvent_AddRandomItemOption.Instance)
		{
			Instance = this;
		}
	}
}
