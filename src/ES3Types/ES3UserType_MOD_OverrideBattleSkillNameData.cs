/*
 * Converts an OverrideBattleSkillNameData to and from three named properties: a battle-skill check
 * object, a localization key for the override name, and an int priority. The check and the key use
 * other user-type serializers through their Instance fields, and the priority uses the built-in
 * int type. Loading constructs a new object, fills the recognised names in any order and skips
 * unknown ones.
 */
using MOD;
using Pathfinding;
using Sirenix.Serialization;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "Check", "OverrideName", "Priority" })]
    public class ES3UserType_MOD_OverrideBattleSkillNameData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_OverrideBattleSkillNameData() : base(typeof(MOD.OverrideBattleSkillNameData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.OverrideBattleSkillNameData)obj;

            // Check is written with the BattleSkillBaseCheck serializer's Instance, so that
            // serializer must already be constructed when this runs.
            writer.WriteProperty("Check", instance.Check, ES3UserType_BattleSkillEvent_BattleSkillBaseCheck.Instance);
            writer.WriteProperty("OverrideName", instance.OverrideName, ES3UserType_LocalizationBattleSkillKeyData.Instance);
            // This Priority is the data object's own int member and is separate from the
            // serializer's priority field set in the constructor.
            writer.WriteProperty("Priority", instance.Priority, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.OverrideBattleSkillNameData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Check":
                        // Reading Check with the same explicit serializer used on write keeps both
                        // directions consistent.
                        instance.Check = reader.Read<BattleSkillEvent.BattleSkillBaseCheck>(ES3UserType_BattleSkillEvent_BattleSkillBaseCheck.Instance);
                        break;
                    case "OverrideName":
                        instance.OverrideName = reader.Read<global::LocalizationBattleSkillKeyData>(ES3UserType_LocalizationBattleSkillKeyData.Instance);
                        break;
                    case "Priority":
                        instance.Priority = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Data holding only Priority = 2 returns an object with Priority 2, while Check and
        // OverrideName keep their constructor values.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.OverrideBattleSkillNameData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
