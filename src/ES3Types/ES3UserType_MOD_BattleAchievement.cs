/*
 * Saves and restores the two enum conditions, the enemy count and the two localized achievement
 * keys of BattleAchievement through Easy Save 3. Reading assigns only the properties found in the
 * data, so any missing one keeps the value the parameterless constructor gave it.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("BeginLifeState", "EnemyCount", "Result", "AchievementName", "AchievementDes")]
	public class ES3UserType_MOD_BattleAchievement : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BattleAchievement() : base(typeof(MOD.BattleAchievement))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.BattleAchievement)obj;
			// On write both enums go through the shared ES3Type_enum serializer; on read each call
			// names its own enum type as the generic argument.
			writer.WriteProperty("BeginLifeState", instance.BeginLifeState, ES3Type_enum.Instance);
			writer.WriteProperty("EnemyCount", instance.EnemyCount, ES3Type_int.Instance);
			writer.WriteProperty("Result", instance.Result, ES3Type_enum.Instance);
			writer.WriteProperty("AchievementName", instance.AchievementName, ES3UserType_LocalizationAchievementKeyData.Instance);
			writer.WriteProperty("AchievementDes", instance.AchievementDes, ES3UserType_LocalizationAchievementKeyData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			// The cast throws InvalidCastException if obj is not a BattleAchievement.
			var instance = (MOD.BattleAchievement)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "BeginLifeState":
						instance.BeginLifeState = reader.Read<ELifeState>(ES3Type_enum.Instance);
						break;
					case "EnemyCount":
						instance.EnemyCount = reader.Read<int>(ES3Type_int.Instance);
						break;
					case "Result":
						instance.Result = reader.Read<Game.EFightResult>(ES3Type_enum.Instance);
						break;
					case "AchievementName":
						instance.AchievementName = reader.Read<LocalizationAchievementKeyData>(ES3UserType_LocalizationAchievementKeyData.Instance);
						break;
					case "AchievementDes":
						instance.AchievementDes = reader.Read<LocalizationAchievementKeyData>(ES3UserType_LocalizationAchievementKeyData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Example: data holding only EnemyCount = 3 loads with EnemyCount 3, and
			// BeginLifeState Alive and Result Victory from the field initializers.
			var instance = new MOD.BattleAchievement();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_BattleAchievementArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BattleAchievementArray() : base(typeof(MOD.BattleAchievement[]), ES3UserType_MOD_BattleAchievement.Instance)
		{
			Instance = this;
		}
	}
}
