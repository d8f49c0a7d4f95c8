    /*
     * Saves and loads BattleSkillEvent.WeaponThrowTypeCheck with Easy Save 3. Its two fields, the
     * MOD.EWeaponType WeaponType and the Not flag, are written and read back under their own
     * names. An array type built on the same element serializer is included.
     */
    using UnityEngine;
    using System;
    using Sirenix.OdinInspector;
    using Type = System.Type;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("WeaponType", "Not")]
    public class ES3UserType_BattleSkillEvent_WeaponThrowTypeCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_WeaponThrowTypeCheck() : base(typeof(BattleSkillEvent.WeaponThrowTypeCheck))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            BattleSkillEvent.WeaponThrowTypeCheck instance = (BattleSkillEvent.WeaponThrowTypeCheck)obj;
            
            // WeaponType goes through the generic enum serializer.
            writer.WriteProperty("WeaponType", instance.WeaponType, ES3Type_enum.Instance);
            // Not is stored as a plain bool next to WeaponType, and this serializer gives it no
            // meaning of its own.
            writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            BattleSkillEvent.WeaponThrowTypeCheck instance = (BattleSkillEvent.WeaponThrowTypeCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "WeaponType":
                        // The generic argument turns the stored enum value back into
                        // MOD.EWeaponType.
                        instance.WeaponType = reader.Read<MOD.EWeaponType>(ES3Type_enum.Instance);
                        break;
                    case "Not":
                        instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Names this type does not know are skipped, so WeaponType and Not keep their
                    // prior values if the data lacks them.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new check object is created and then filled by the overload above.
            BattleSkillEvent.WeaponThrowTypeCheck instance = new BattleSkillEvent.WeaponThrowTypeCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_WeaponThrowTypeCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer's Instance must be set before this runs, or the base receives
        /// null.
        /// </summary>
        public ES3UserType_BattleSkillEvent_WeaponThrowTypeCheckArray() : base(typeof(BattleSkillEvent.WeaponThrowTypeCheck[]), ES3UserType_BattleSkillEvent_WeaponThrowTypeCheck.Instance)
        {
            Instance = this;
        }
    }
}
