/*
 * Saves all seven settings of BattleRandomEvent_BuffChangeOption through Easy Save 3, including
 * the inherited TargetType. Every field is written whatever BuffChangeType is, so BuffId, BuffType
 * and BuffEffectType all round-trip even while the inspector hides the unused ones.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ChangeType", "BuffChangeType", "BuffId", "BuffType", "BuffEffectType", "IgnoreCannotAdd", "TargetType")]
	public class ES3UserType_MOD_BattleRandomEvent_BuffChangeOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BattleRandomEvent_BuffChangeOption() : base(typeof(MOD.BattleRandomEvent_BuffChangeOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.BattleRandomEvent_BuffChangeOption)obj;
			// The five enums share ES3Type_enum on write; each read names its own enum, and
			// several of these are nested types such as EBuffChangeType and ETargetType.
			writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
			writer.WriteProperty("BuffChangeType", instance.BuffChangeType, ES3Type_enum.Instance);
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
			writer.WriteProperty("BuffType", instance.BuffType, ES3Type_enum.Instance);
			writer.WriteProperty("BuffEffectType", instance.BuffEffectType, ES3Type_enum.Instance);
			writer.WriteProperty("IgnoreCannotAdd", instance.IgnoreCannotAdd, ES3Type_bool.Instance);
			// TargetType is a virtual property declared on the base option, so this reads
			// whichever override the instance has.
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.BattleRandomEvent_BuffChangeOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "ChangeType":
						instance.ChangeType = reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
						break;
					case "BuffChangeType":
						instance.BuffChangeType = reader.Read<MOD.BattleRandomEvent_BuffChangeOption.EBuffChangeType>(ES3Type_enum.Instance);
						break;
					case "BuffId":
						instance.BuffId = reader.Read<int>(ES3Type_int.Instance);
						break;
					case "BuffType":
						instance.BuffType = reader.Read<MOD.EBuffType>(ES3Type_enum.Instance);
						break;
					case "BuffEffectType":
						instance.BuffEffectType = reader.Read<MOD.EBuffEffectType>(ES3Type_enum.Instance);
						break;
					case "IgnoreCannotAdd":
						instance.IgnoreCannotAdd = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "TargetType":
						instance.TargetType = reader.Read<MOD.BattleRandomEventBaseOption.ETargetType>(ES3Type_enum.Instance);
						break;
					default:
						// An unknown name, such as a field not among the seven, is skipped so the
						// remaining properties still load.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The new option starts as Add with EqualToId, BuffId 0, both types None and
			// IgnoreCannotAdd false. For example, data holding only BuffType loads as an EqualToId
			// option whose BuffType is set but is not the selected filter.
			var instance = new MOD.BattleRandomEvent_BuffChangeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_BattleRandomEvent_BuffChangeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BattleRandomEvent_BuffChangeOptionArray() : base(typeof(MOD.BattleRandomEvent_BuffChangeOption[]), ES3UserType_MOD_BattleRandomEvent_BuffChangeOption.Instance)
		{
			Instance = this;
		}
	}
}
