/*
 * Persists MOD.Buff_AddMarkRoleInBattleOption objects for Easy Save as fifteen named properties:
 * eight booleans, an enum, a nested target-data object, three enum lists, an int list and a
 * string. WriteObject writes them in the order of the ES3Properties list. The two-argument
 * ReadObject assigns each property as its name comes up, and the one-argument overload creates the
 * object and calls it. The array type wraps this type's Instance, so that instance must exist
 * before the array type is built.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "MarkByTargetType", "TargetType", "TargetAddData", "Attributes", "Skills", "ExtraAttrs", "SelectMin", "SelectMax", "SelectAlly", "SelectEnemy", "CanMarkSelf", "CanMarkDeathRole", "IgnoreBuffs", "IsRemove", "SourceKey" })]
	public class ES3UserType_MOD_Buff_AddMarkRoleInBattleOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_AddMarkRoleInBattleOption() : base(typeof(MOD.Buff_AddMarkRoleInBattleOption)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.Buff_AddMarkRoleInBattleOption)obj;
			
			writer.WriteProperty("MarkByTargetType", instance.MarkByTargetType, ES3Type_bool.Instance);
			// TargetType is written with the shared ES3Type_enum serializer; the read case passes
			// the concrete MOD.BaseBuffOption.EBuffOptionTargetType as its generic argument.
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			// The nested TargetAddData object is handed to the serializer for
			// MOD.BaseBuffOption.BuffTargetAdditionalData, and the read case uses that same
			// serializer, so both sides must change together.
			writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
			writer.WriteProperty("Attributes", instance.Attributes, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<EHeroAttribute>)));
			writer.WriteProperty("Skills", instance.Skills, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.EExploreSkill>)));
			writer.WriteProperty("ExtraAttrs", instance.ExtraAttrs, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ERoleExtraAttribute>)));
			// The six flags from SelectMin through CanMarkDeathRole are independent booleans, each
			// written and read under its own name, so changing one never shifts another.
			writer.WriteProperty("SelectMin", instance.SelectMin, ES3Type_bool.Instance);
			writer.WriteProperty("SelectMax", instance.SelectMax, ES3Type_bool.Instance);
			writer.WriteProperty("SelectAlly", instance.SelectAlly, ES3Type_bool.Instance);
			writer.WriteProperty("SelectEnemy", instance.SelectEnemy, ES3Type_bool.Instance);
			writer.WriteProperty("CanMarkSelf", instance.CanMarkSelf, ES3Type_bool.Instance);
			writer.WriteProperty("CanMarkDeathRole", instance.CanMarkDeathRole, ES3Type_bool.Instance);
			writer.WriteProperty("IgnoreBuffs", instance.IgnoreBuffs, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.Buff_AddMarkRoleInBattleOption)obj;
            // Each stored property is handled once per pass. For example, a stream holding
            // SelectAlly, an unknown name, then SourceKey sets SelectAlly, skips the unknown value
            // and sets SourceKey, leaving the other thirteen fields at their constructor defaults.
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "MarkByTargetType":
						instance.MarkByTargetType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TargetType":
						instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
						break;
					case "TargetAddData":
						instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
						break;
					case "Attributes":
						instance.Attributes = reader.Read<System.Collections.Generic.List<EHeroAttribute>>();
						break;
					case "Skills":
						instance.Skills = reader.Read<System.Collections.Generic.List<GamePlayEvent.EExploreSkill>>();
						break;
					case "ExtraAttrs":
						instance.ExtraAttrs = reader.Read<System.Collections.Generic.List<ERoleExtraAttribute>>();
						break;
					case "SelectMin":
						instance.SelectMin = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SelectMax":
						instance.SelectMax = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SelectAlly":
						instance.SelectAlly = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SelectEnemy":
						instance.SelectEnemy = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CanMarkSelf":
						instance.CanMarkSelf = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CanMarkDeathRole":
						instance.CanMarkDeathRole = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IgnoreBuffs":
						instance.IgnoreBuffs = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "IsRemove":
						instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skipping keeps the reader aligned on the next property when the stream holds
					// a name this switch does not know.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Fields missing from the stream keep whatever the parameterless constructor gives
			// them.
			var instance = new MOD.Buff_AddMarkRoleInBattleOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_AddMarkRoleInBattleOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer must already be constructed, because its static Instance is read
		/// here when this constructor runs.
		/// </summary>
		public ES3UserType_MOD_Buff_AddMarkRoleInBattleOptionArray() : base(typeof(MOD.Buff_AddMarkRoleInBattleOption[]), ES3UserType_MOD_Buff_AddMarkRoleInBattleOption.Instance)
		{
			Instance = this;
		}
	}
}
