/*
 * Gives BattleRandomEventBaseOption an Easy Save 3 serializer that saves none of its members.
 * Writing emits nothing and reading skips every stored property, so a loaded option is freshly
 * constructed, with TargetType Player.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_MOD_BattleRandomEventBaseOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BattleRandomEventBaseOption() : base(typeof(MOD.BattleRandomEventBaseOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.BattleRandomEventBaseOption)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.BattleRandomEventBaseOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				// Each Skip steps past one stored value, which keeps the loop lined up with the
				// next property name.
				reader.Skip();
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.BattleRandomEventBaseOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_BattleRandomEventBaseOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on the element serializer's constructor having already set its Instance.
		/// </summary>
		public ES3UserType_MOD_BattleRandomEventBaseOptionArray() : base(typeof(MOD.BattleRandomEventBaseOption[]), ES3UserType_MOD_BattleRandomEventBaseOption.Instance)
		{
			Instance = this;
		}
	}
}
