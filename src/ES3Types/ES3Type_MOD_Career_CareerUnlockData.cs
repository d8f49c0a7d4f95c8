/*
 * Lets the ES3 save system write and read MOD.CareerUnlockData, the saved state of one career
 * unlock. It holds an unlock type and focus skill as enums, an IsUnlock flag, two current/target
 * int pairs, and an UnlockIndex. All eight properties use fixed static serializers, so no
 * type-manager lookups happen here. Reading dispatches on stored names, skips unknown names, and
 * leaves missing ones at the object's existing values. The array type wraps this type's static
 * Instance.
 */
using UnityEngine;
using UnityEngine.Scripting;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "UnlockType", "IsUnlock", "Pos2CurrentValue", "Pos2TargetValue", "Pos3CurrentValue", "Pos3TargetValue", "UnlockIndex", "FocusSkill" })]
	public class ES3UserType_MOD_CareerUnlockData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_CareerUnlockData() : base(typeof(MOD.CareerUnlockData)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.CareerUnlockData)obj;
			
			// UnlockType and FocusSkill are different enums but share ES3Type_enum.Instance; each
			// is read back with its own enum as the generic argument.
			writer.WriteProperty("UnlockType", instance.UnlockType, ES3Type_enum.Instance);
			writer.WriteProperty("IsUnlock", instance.IsUnlock, ES3Type_bool.Instance);
			// The Pos2 and Pos3 current and target values are written as independent ints; nothing
			// here ties a current value to its target or keeps it within range.
			writer.WriteProperty("Pos2CurrentValue", instance.Pos2CurrentValue, ES3Type_int.Instance);
			writer.WriteProperty("Pos2TargetValue", instance.Pos2TargetValue, ES3Type_int.Instance);
			writer.WriteProperty("Pos3CurrentValue", instance.Pos3CurrentValue, ES3Type_int.Instance);
			writer.WriteProperty("Pos3TargetValue", instance.Pos3TargetValue, ES3Type_int.Instance);
			writer.WriteProperty("UnlockIndex", instance.UnlockIndex, ES3Type_int.Instance);
			writer.WriteProperty("FocusSkill", instance.FocusSkill, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.CareerUnlockData)obj;
			// Names are handled one at a time. A save containing only IsUnlock and UnlockIndex
			// updates just those two and keeps the other six fields.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "UnlockType":
						// The value is read as MOD.ECareerUnlockType, the same enum type the field
						// holds when written.
						instance.UnlockType = reader.Read<MOD.ECareerUnlockType>(ES3Type_enum.Instance);
						break;
					case "IsUnlock":
						instance.IsUnlock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Pos2CurrentValue":
						instance.Pos2CurrentValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Pos2TargetValue":
						instance.Pos2TargetValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Pos3CurrentValue":
						instance.Pos3CurrentValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Pos3TargetValue":
						instance.Pos3TargetValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "UnlockIndex":
						instance.UnlockIndex = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "FocusSkill":
						// FocusSkill is read as GamePlayEvent.EExploreSkill, matching
						// CareerFocusSkillData's Skill field.
						instance.FocusSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					default:
						// Skipping consumes the unknown value so the next property name is read
						// from the right position.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The parameterless constructor gives the defaults for whichever of the eight
			// properties the save lacks.
			var instance = new MOD.CareerUnlockData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_CareerUnlockDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_MOD_CareerUnlockData must be constructed before this, or a null element
		/// serializer is passed in.
		/// </summary>
		public ES3UserType_MOD_CareerUnlockDataArray() : base(typeof(MOD.CareerUnlockData[]), ES3UserType_MOD_CareerUnlockData.Instance)
		{
			Instance = this;
		}
	}
}
