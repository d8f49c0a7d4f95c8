/*
 * Lets Easy Save write and read MOD.AchievementConfig as two properties, AchievementName and
 * AchievementDes. Both are of type LocalizationAchievementKeyData and both go through that type's
 * static Instance. The AchievementData handler saves its Config through this handler's Instance,
 * so this handler must be constructed before an AchievementData is saved or loaded. The array
 * handler wraps this one for AchievementConfig[].
 */
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] { "AchievementName", "AchievementDes" })]
public class ES3UserType_MOD_AchievementConfig : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_AchievementConfig() : base(typeof(MOD.AchievementConfig))
	{
		Instance = this;
		priority = 1;
	}

	
	protected override void WriteObject(object obj, ES3Writer writer)
	{
		var instance = (MOD.AchievementConfig)obj;
		writer.WriteProperty("AchievementName", instance.AchievementName, ES3UserType_LocalizationAchievementKeyData.Instance);
		writer.WriteProperty("AchievementDes", instance.AchievementDes, ES3UserType_LocalizationAchievementKeyData.Instance);
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		var instance = (MOD.AchievementConfig)obj;
		foreach(var propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				case "AchievementName":
					// global:: anchors the lookup in the global namespace, where
					// LocalizationAchievementKeyData is declared.
					instance.AchievementName = reader.Read<global::LocalizationAchievementKeyData>(ES3UserType_LocalizationAchievementKeyData.Instance);
					break;
				case "AchievementDes":
					instance.AchievementDes = reader.Read<global::LocalizationAchievementKeyData>(ES3UserType_LocalizationAchievementKeyData.Instance);
					break;
				default:
					reader.Skip();
					break;
			}
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		// Names in the data that this handler does not know are skipped, and fields the data does
		// not name keep their constructor values.
		var instance = new MOD.AchievementConfig();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_MOD_AchievementConfigArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_AchievementConfigArray() : base(typeof(MOD.AchievementConfig[]), ES3UserType_MOD_AchievementConfig.Instance)
	{
		Instance = this;
	}
}
}
