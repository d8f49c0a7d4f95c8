/*
 * Saves and loads GameRecord.DiceRecordData with Easy Save 3. Three enum fields share the general
 * ES3Type_enum serializer, and the integer RollValue uses ES3Type_int. Reading assigns known names
 * in any order and skips unknown ones. The array class depends on this type's Instance having been
 * set first.
 */
using System;
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"HeroAttr", "SkillType", "Result", "RollValue"})]
	public class ES3UserType_GameRecord_DiceRecordData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GameRecord_DiceRecordData() : base(typeof(GameRecord.DiceRecordData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GameRecord.DiceRecordData)obj;
			
			// One ES3Type_enum instance serves HeroAttr, SkillType and Result. The concrete enum
			// type comes from each Read call's type argument.
			writer.WriteProperty("HeroAttr", instance.HeroAttr, ES3Type_enum.Instance);
			writer.WriteProperty("SkillType", instance.SkillType, ES3Type_enum.Instance);
			writer.WriteProperty("Result", instance.Result, ES3Type_enum.Instance);
			writer.WriteProperty("RollValue", instance.RollValue, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GameRecord.DiceRecordData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "HeroAttr":
						// The generic argument fixes which enum the stored value becomes:
						// EHeroAttribute here, and EExploreSkill and EDiceResult below.
						instance.HeroAttr = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "SkillType":
						instance.SkillType = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "Result":
						instance.Result = reader.Read<EDiceResult>(ES3Type_enum.Instance);
						break;
					case "RollValue":
						// A record whose data omits RollValue keeps the default from the
						// parameterless constructor when it is loaded through the overload below.
						instance.RollValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GameRecord.DiceRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GameRecord_DiceRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs ES3UserType_GameRecord_DiceRecordData.Instance set before this constructor runs.
		/// </summary>
		public ES3UserType_GameRecord_DiceRecordDataArray() : base(typeof(GameRecord.DiceRecordData[]), ES3UserType_GameRecord_DiceRecordData.Instance)
		{
			Instance = this;
		}
	}
}
