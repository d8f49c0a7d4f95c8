/*
 * Persists an achievement record through Easy Save 3: a count of times plus two localization-key
 * records holding its name and its description.
 */
using UnityEngine;
using System;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"Times", "AchievementName", "AchievementDes"})]
	public class ES3UserType_MOD_DarkDiceAchievement : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_DarkDiceAchievement() : base(typeof(MOD.DarkDiceAchievement))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.DarkDiceAchievement)obj;

			writer.WriteProperty("Times", instance.Times, ES3Type_int.Instance);
			// The name and the description share one localization serializer. Both the write and
			// the read must name that same serializer so the stored shape matches.
			writer.WriteProperty("AchievementName", instance.AchievementName, ES3UserType_LocalizationAchievementKeyData.Instance);
			writer.WriteProperty("AchievementDes", instance.AchievementDes, ES3UserType_LocalizationAchievementKeyData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.DarkDiceAchievement)obj;
			// Example: data holding only Times and AchievementName sets those two fields and
			// leaves AchievementDes as it was on the object passed in.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Times":
						instance.Times = reader.Read<System.Int32>(ES3Type_int.Instance);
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
		
		// Creates a default achievement and fills it, so a save with no properties at all yields a
		// default-constructed record.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.DarkDiceAchievement();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_DarkDiceAchievementArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is captured here. If this array type is constructed before
		/// ES3UserType_MOD_DarkDiceAchievement, it receives null.
		/// </summary>
		public ES3UserType_MOD_DarkDiceAchievementArray() : base(typeof(MOD.DarkDiceAchievement[]), ES3UserType_MOD_DarkDiceAchievement.Instance)
		{
			Instance = this;
		}
	}
}
