/*
 * Serializes HeroAttrCheck through Easy Save 3: four enums of different types, an int TargetValue
 * and the _key string. All four enums share the single ES3Type_enum serializer. The type each one
 * is read back as comes from the generic argument of its Read call, so a field's declared enum
 * type and that argument must agree. Unknown saved names are skipped, and missing ones leave their
 * fields as they were.
 */
namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"EattrType", "EheroType", "EskillType", "Type", "TargetValue", "_key"})]
	public class ES3UserType_HeroAttrCheck : ES3ObjectType {
		public static ES3Type Instance;

		public ES3UserType_HeroAttrCheck() : base(typeof(HeroAttrCheck))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (HeroAttrCheck)obj;
			
			writer.WriteProperty("EattrType", instance.EattrType, ES3Type_enum.Instance);
			writer.WriteProperty("EheroType", instance.EheroType, ES3Type_enum.Instance);
			writer.WriteProperty("EskillType", instance.EskillType, ES3Type_enum.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			// TargetValue is a plain int written through ES3Type_int; no range is checked here, so
			// any Int32 value round-trips.
			writer.WriteProperty("TargetValue", instance.TargetValue, ES3Type_int.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (HeroAttrCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "EattrType":
						instance.EattrType = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "EheroType":
						instance.EheroType = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "EskillType":
						// EskillType is read as an enum nested in GamePlayEvent, unlike the other
						// three, which are top-level or nested in HeroAttrCheck.
						instance.EskillType = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<HeroAttrCheck.EType>(ES3Type_enum.Instance);
						break;
					case "TargetValue":
						instance.TargetValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Constructs a default check and fills it through the overload above.
			var instance = new HeroAttrCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	
	public class ES3UserType_HeroAttrCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance must exist before this constructor runs.
		/// </summary>
		public ES3UserType_HeroAttrCheckArray() : base(typeof(HeroAttrCheck[]), ES3UserType_HeroAttrCheck.Instance)
		{
			Instance = this;
		}
	}
}
