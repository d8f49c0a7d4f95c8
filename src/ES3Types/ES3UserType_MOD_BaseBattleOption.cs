/*
 * Saves and loads BaseBattleOption with Easy Save 3, storing only SourceKey, and reuses that
 * serializer for each element of BaseBattleOption[]. On load a new option is created first and
 * then filled from whatever properties the stored data holds.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SourceKey")]
	public class ES3UserType_MOD_BaseBattleOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BaseBattleOption() : base(typeof(MOD.BaseBattleOption))
		{
			// The array serializer reads this static field when it is constructed, so this
			// constructor has to run before it.
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.BaseBattleOption)obj;
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.BaseBattleOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "SourceKey":
						instance.SourceKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						// Consumes the value of an unrecognised property so the loop can move on
						// to the next stored name.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.BaseBattleOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_BaseBattleOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BaseBattleOptionArray() : base(typeof(MOD.BaseBattleOption[]), ES3UserType_MOD_BaseBattleOption.Instance)
		{
			Instance = this;
		}
	}
}
