/*
 * Persists only EffectCount of BattleRandomEvent_ChangeMagicEffectCountOption through Easy Save 3.
 * The inherited TargetType is not among the saved properties, so after a load it holds the value
 * the constructor sets, Player.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("EffectCount")]
	public class ES3UserType_MOD_BattleRandomEvent_ChangeMagicEffectCountOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BattleRandomEvent_ChangeMagicEffectCountOption() : base(typeof(MOD.BattleRandomEvent_ChangeMagicEffectCountOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.BattleRandomEvent_ChangeMagicEffectCountOption)obj;
			// EffectCount is virtual, so a subclass override is used for both the write and the
			// read.
			writer.WriteProperty("EffectCount", instance.EffectCount, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.BattleRandomEvent_ChangeMagicEffectCountOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "EffectCount":
						instance.EffectCount = reader.Read<int>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A missing EffectCount loads as 0 from the property initializer; a stored 5 becomes 5
			// through the two-argument overload.
			var instance = new MOD.BattleRandomEvent_ChangeMagicEffectCountOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_BattleRandomEvent_ChangeMagicEffectCountOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs the element serializer constructed first, for its Instance.
		/// </summary>
		public ES3UserType_MOD_BattleRandomEvent_ChangeMagicEffectCountOptionArray() : base(typeof(MOD.BattleRandomEvent_ChangeMagicEffectCountOption[]), ES3UserType_MOD_BattleRandomEvent_ChangeMagicEffectCountOption.Instance)
		{
			Instance = this;
		}
	}
}
