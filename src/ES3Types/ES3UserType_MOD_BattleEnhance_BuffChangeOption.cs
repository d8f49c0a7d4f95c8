/*
 * Persists the target type, buff id, remove flag and SourceKey of BattleEnhance_BuffChangeOption
 * through Easy Save 3. TargetType, BuffId and IsRemove are virtual properties, so every get and
 * set here goes through any override a subclass defines.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TargetType", "BuffId", "IsRemove", "SourceKey")]
	public class ES3UserType_MOD_BattleEnhance_BuffChangeOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BattleEnhance_BuffChangeOption() : base(typeof(MOD.BattleEnhance_BuffChangeOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.BattleEnhance_BuffChangeOption)obj;
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
			writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
			// SourceKey is written last, but reads match by name, so the stored order has no
			// effect.
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.BattleEnhance_BuffChangeOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "TargetType":
						// The TargetType enum is nested in BaseBattleEnhanceOption, so the read
						// names it through that class.
						instance.TargetType = reader.Read<MOD.BaseBattleEnhanceOption.EBattleEnhanceTargetType>(ES3Type_enum.Instance);
						break;
					case "BuffId":
						instance.BuffId = reader.Read<int>(ES3Type_int.Instance);
						break;
					case "IsRemove":
						instance.IsRemove = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The new option starts with TargetType Player and IsRemove false, and data lacking
			// those properties keeps those values.
			var instance = new MOD.BattleEnhance_BuffChangeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_BattleEnhance_BuffChangeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BattleEnhance_BuffChangeOptionArray() : base(typeof(MOD.BattleEnhance_BuffChangeOption[]), ES3UserType_MOD_BattleEnhance_BuffChangeOption.Instance)
		{
			Instance = this;
		}
	}
}
