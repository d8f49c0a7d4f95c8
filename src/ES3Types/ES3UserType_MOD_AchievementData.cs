/*
 * Lets Easy Save write and read MOD.AchievementData as an int AchievementId, a nested
 * AchievementConfig and two strings. Config goes through the AchievementConfig handler's static
 * Instance on both write and read, so the saved achievement carries its localization key data
 * inside it. Loading constructs a new AchievementData and assigns each named property in the
 * stream, skipping names it does not know. The array handler reuses this one's Instance for
 * AchievementData[].
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] { "AchievementId", "Config", "Introduction", "EditorSheetKey" })]
public class ES3UserType_MOD_AchievementData : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_AchievementData() : base(typeof(MOD.AchievementData))
	{
		Instance = this;
		priority = 1;
	}

	
	protected override void WriteObject(object obj, ES3Writer writer)
	{
		var instance = (MOD.AchievementData)obj;
		writer.WriteProperty("AchievementId", instance.AchievementId, ES3Type_int.Instance);
		// ES3UserType_MOD_AchievementConfig.Instance is read at call time. That handler must have
		// been constructed already, or null is passed as the handler for the nested write.
		writer.WriteProperty("Config", instance.Config, ES3UserType_MOD_AchievementConfig.Instance);
		writer.WriteProperty("Introduction", instance.Introduction, ES3Type_string.Instance);
		writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		var instance = (MOD.AchievementData)obj;
		foreach(var propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				case "AchievementId":
					instance.AchievementId = reader.Read<System.Int32>(ES3Type_int.Instance);
					break;
				case "Config":
					instance.Config = reader.Read<MOD.AchievementConfig>(ES3UserType_MOD_AchievementConfig.Instance);
					break;
				case "Introduction":
					instance.Introduction = reader.Read<System.String>(ES3Type_string.Instance);
					break;
				case "EditorSheetKey":
					instance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
					break;
				default:
					reader.Skip();
					break;
			}
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new MOD.AchievementData();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_MOD_AchievementDataArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_AchievementDataArray() : base(typeof(MOD.AchievementData[]), ES3UserType_MOD_AchievementData.Instance)
	{
		Instance = this;
	}
}
}
