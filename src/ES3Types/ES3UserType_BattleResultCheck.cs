/*
 * Lets Easy Save 3 save and load MOD.TraitEvent.BattleResultCheck as two named properties, an enum
 * result and a negation flag, and adds an array serializer built on the same element type.
 * WriteObject emits both, and the reading overloads match names in whatever order the data lists
 * them.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"Result", "Not"})]
	public class ES3UserType_MOD_TraitEvent_BattleResultCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Stores this object in the static Instance, which the array type below reads when it is
		// constructed.
		public ES3UserType_MOD_TraitEvent_BattleResultCheck() : base(typeof(MOD.TraitEvent.BattleResultCheck)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.TraitEvent.BattleResultCheck)obj;
            // Result goes out through the generic enum serializer and is read back as
            // Game.EFightResult, so both ends must agree on that enum.
            writer.WriteProperty("Result", instance.Result, ES3Type_enum.Instance);
            writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.TraitEvent.BattleResultCheck)obj;
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
                    case "Result":
                        instance.Result = reader.Read<Game.EFightResult>(ES3Type_enum.Instance);
                        break;
                    case "Not":
                        instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
						reader.Skip();
						break;
				}
			}
		}

		// Builds the object with the parameterless constructor, so properties absent from the data
		// keep their constructor defaults.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.BattleResultCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_TraitEvent_BattleResultCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_BattleResultCheckArray() : base(typeof(MOD.TraitEvent.BattleResultCheck[]), ES3UserType_MOD_TraitEvent_BattleResultCheck.Instance)
		{
			Instance = this;
		}
	}
}
