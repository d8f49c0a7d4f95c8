/*
 * Saves and loads MOD.TraitEvent.ChangeRandomSkillOption through Easy Save 3 as an integer value
 * and two flags, and provides an array serializer over it. WriteObject always writes all three
 * properties. The reading overloads fill a new or existing instance by name and skip unfamiliar
 * entries.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"Value", "ChangeProSkill", "ChangeUnproSkill"})]
	public class ES3UserType_MOD_TraitEvent_ChangeRandomSkillOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_ChangeRandomSkillOption() : base(typeof(MOD.TraitEvent.ChangeRandomSkillOption)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.TraitEvent.ChangeRandomSkillOption)obj;
            // Each property is written with an explicit primitive serializer, so no type lookup is
            // needed for these fields.
            writer.WriteProperty("Value", instance.Value, ES3Type_int.Instance);
            writer.WriteProperty("ChangeProSkill", instance.ChangeProSkill, ES3Type_bool.Instance);
            writer.WriteProperty("ChangeUnproSkill", instance.ChangeUnproSkill, ES3Type_bool.Instance);
        }

		// Assigns only the properties present in the data. For example, data holding just Value
		// and ChangeProSkill leaves ChangeUnproSkill at its current value.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.TraitEvent.ChangeRandomSkillOption)obj;
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
                    case "Value":
                        instance.Value = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "ChangeProSkill":
                        instance.ChangeProSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "ChangeUnproSkill":
                        instance.ChangeUnproSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
						reader.Skip();
						break;
				}
			}
		}

		// Relies on a parameterless constructor for the created object before its fields are
		// filled.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.ChangeRandomSkillOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_TraitEvent_ChangeRandomSkillOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on ES3UserType_MOD_TraitEvent_ChangeRandomSkillOption.Instance being set before
		/// this constructor runs.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_ChangeRandomSkillOptionArray() : base(typeof(MOD.TraitEvent.ChangeRandomSkillOption[]), ES3UserType_MOD_TraitEvent_ChangeRandomSkillOption.Instance)
		{
			Instance = this;
		}
	}
}
