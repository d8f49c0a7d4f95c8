/*
 * Saves and loads MOD.Buff_DisableRewardAndPunishDiceOption under ten keys. These cover a target
 * type with additional data, four enums from several namespaces, two flags that turn off reward
 * and punish dice, an IsRemove flag and a source key. Every enum is written through the shared
 * ES3Type_enum and read back with its own concrete type. The target data uses its nested user-type
 * serializer. Unknown keys are skipped, and missing keys leave fields as they were.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "TargetType", "TargetAddData", "DiceValueType", "Attr", "Skill", "ExtraAttr", "DisableRewardDice", "DisablePunishDice", "IsRemove", "SourceKey" })]
	public class ES3UserType_MOD_Buff_DisableRewardAndPunishDiceOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_DisableRewardAndPunishDiceOption() : base(typeof(global::MOD.Buff_DisableRewardAndPunishDiceOption)){Instance = this; priority=1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MOD.Buff_DisableRewardAndPunishDiceOption)obj;
			
			// All four enum-typed fields are written the same way; the differing enum types are
			// only given back when reading.
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			// Depends on ES3UserType_MOD_BuffTargetAdditionalData.Instance being set before this
			// write.
			writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
			writer.WriteProperty("DiceValueType", instance.DiceValueType, ES3Type_enum.Instance);
			writer.WriteProperty("Attr", instance.Attr, ES3Type_enum.Instance);
			writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
			writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Type_enum.Instance);
			writer.WriteProperty("DisableRewardDice", instance.DisableRewardDice, ES3Type_bool.Instance);
			writer.WriteProperty("DisablePunishDice", instance.DisablePunishDice, ES3Type_bool.Instance);
			writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MOD.Buff_DisableRewardAndPunishDiceOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TargetType":
						instance.TargetType = reader.Read<global::MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
						break;
					case "TargetAddData":
						instance.TargetAddData = reader.Read<global::MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
						break;
					case "DiceValueType":
						// DiceValueType, Attr and ExtraAttr are enums in the global namespace,
						// while Skill comes from GamePlayEvent. Each generic argument must match
						// the field's declared type.
						instance.DiceValueType = reader.Read<global::EDiceValueType>(ES3Type_enum.Instance);
						break;
					case "Attr":
						instance.Attr = reader.Read<global::EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "Skill":
						instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "ExtraAttr":
						instance.ExtraAttr = reader.Read<global::ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "DisableRewardDice":
						// DisableRewardDice and DisablePunishDice are read independently, so data
						// holding only one of them leaves the other at its current value.
						instance.DisableRewardDice = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DisablePunishDice":
						instance.DisablePunishDice = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsRemove":
						instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unknown keys are consumed and ignored.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Fields with no key in the data keep the parameterless constructor's defaults.
			var instance = new global::MOD.Buff_DisableRewardAndPunishDiceOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_DisableRewardAndPunishDiceOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer must be constructed before this one, because its Instance is
		/// passed here.
		/// </summary>
		public ES3UserType_MOD_Buff_DisableRewardAndPunishDiceOptionArray() : base(typeof(global::MOD.Buff_DisableRewardAndPunishDiceOption[]), ES3UserType_MOD_Buff_DisableRewardAndPunishDiceOption.Instance)
		{
			Instance = this;
		}
	}
}
