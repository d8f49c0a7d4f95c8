/*
 * Saves and loads MOD.TraitEvent.AddRandomTraitOption as four named properties: the bool
 * IsUsePool, an int list Ids, a MOD.ETraitType Type and an int Count. WriteObject picks a
 * serializer per field; ReadObject assigns by key and skips unknown keys. The array type handles
 * AddRandomTraitOption[] through this serializer's Instance.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"IsUsePool", "Ids", "Type", "Count"})]
	public class ES3UserType_MOD_TraitEvent_AddRandomTraitOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_AddRandomTraitOption() : base(typeof(MOD.TraitEvent.AddRandomTraitOption)){Instance = this; priority = 1;}

		// Type goes through the shared enum serializer; ReadObject restores it as MOD.ETraitType
		// through the generic argument.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.AddRandomTraitOption)obj;
			
			writer.WriteProperty("IsUsePool", instance.IsUsePool, ES3Type_bool.Instance);
			// The Ids list serializer is looked up from ES3TypeMgr by type on each write.
			writer.WriteProperty("Ids", instance.Ids, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
		}

		// Only keys present in the data change fields. Example: data with IsUsePool and Count
		// updates that bool and int and leaves Ids and Type as they were on obj.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.AddRandomTraitOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsUsePool":
						instance.IsUsePool = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Ids":
						instance.Ids = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "Type":
						instance.Type = reader.Read<MOD.ETraitType>(ES3Type_enum.Instance);
						break;
					case "Count":
						instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Absent keys keep the defaults of the new option before the two-argument overload runs.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.AddRandomTraitOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_AddRandomTraitOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Requires ES3UserType_MOD_TraitEvent_AddRandomTraitOption.Instance to be set before
		/// construction.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_AddRandomTraitOptionArray() : base(typeof(MOD.TraitEvent.AddRandomTraitOption[]), ES3UserType_MOD_TraitEvent_AddRandomTraitOption.Instance)
		{
			Instance = this;
		}
	}
}
