/*
 * Saves a MOD.Buff_ChangeBattleDiceElementDataBuff to Easy Save 3 as two enums and a source key,
 * and restores them by property name. The array type is built on this type's static Instance.
 */
using UnityEngine;
using GamePlayEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] { "CheckType", "Skill", "SourceKey"})]
	public class ES3UserType_MOD_Buff_ChangeBattleDiceElementDataBuff : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_ChangeBattleDiceElementDataBuff() : base(typeof(MOD.Buff_ChangeBattleDiceElementDataBuff))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.Buff_ChangeBattleDiceElementDataBuff)obj;
            // Both enums go through the shared enum serializer. Their concrete types are restored
            // from the generic arguments in ReadObject.
            writer.WriteProperty("CheckType", instance.CheckType, ES3Type_enum.Instance);
            writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.Buff_ChangeBattleDiceElementDataBuff)obj;
            // An unrecognized property is skipped. A property missing from the save leaves its
            // field untouched.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {                    
                    case "CheckType":
						// EDiceValueType is read without a namespace prefix, unlike the skill enum
						// below.
						instance.CheckType = reader.Read<EDiceValueType>(ES3Type_enum.Instance);
						break;
                    case "Skill":
						instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
                    case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // Fields not found in the save keep their constructor defaults.
            var instance = new MOD.Buff_ChangeBattleDiceElementDataBuff();
            ReadObject<T>(reader, instance);
            return instance;
		}
	}

	public class ES3UserType_MOD_Buff_ChangeBattleDiceElementDataBuffArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_ChangeBattleDiceElementDataBuffArray() : base(typeof(MOD.Buff_ChangeBattleDiceElementDataBuff[]), ES3UserType_MOD_Buff_ChangeBattleDiceElementDataBuff.Instance)
		{
			Instance = this;
		}
	}
}
