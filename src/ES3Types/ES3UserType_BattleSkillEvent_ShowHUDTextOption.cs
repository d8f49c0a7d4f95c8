/*
 * Serializes BattleSkillEvent.ShowHUDTextOption with ES3. LocData goes to the
 * ES3UserType_LocalizationBattleSkillKeyData serializer, RandomPool to whatever ES3 resolves for a
 * list of that key data, and the flags and enum to built-in types. Both the single key and the
 * pool are saved, whatever UseRandomPool holds.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("UseRandomPool", "LocData", "RandomPool", "TargetType", "IsUnBlock")]
    public class ES3UserType_BattleSkillEvent_ShowHUDTextOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_ShowHUDTextOption() : base(typeof(BattleSkillEvent.ShowHUDTextOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var option = (BattleSkillEvent.ShowHUDTextOption)obj;
            writer.WriteProperty("UseRandomPool", option.UseRandomPool, ES3Type_bool.Instance);
            // Reads ES3UserType_LocalizationBattleSkillKeyData.Instance, so that serializer must
            // already be constructed when this is written.
            writer.WriteProperty("LocData", option.LocData, ES3UserType_LocalizationBattleSkillKeyData.Instance);
            writer.WriteProperty("RandomPool", option.RandomPool, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<LocalizationBattleSkillKeyData>)));
            writer.WriteProperty("TargetType", option.TargetType, ES3Type_enum.Instance);
            writer.WriteProperty("IsUnBlock", option.IsUnBlock, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var option = (BattleSkillEvent.ShowHUDTextOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "UseRandomPool":
                        option.UseRandomPool = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "LocData":
                        // Reads with the same nested serializer used for writing, which keeps the
                        // two sides symmetric.
                        option.LocData = reader.Read<LocalizationBattleSkillKeyData>(ES3UserType_LocalizationBattleSkillKeyData.Instance);
                        break;
                    case "RandomPool":
                        option.RandomPool = reader.Read<System.Collections.Generic.List<LocalizationBattleSkillKeyData>>();
                        break;
                    case "TargetType":
                        // TargetType is the nested BattleSkillEvent.ETargetType enum, read through
                        // the generic enum serializer.
                        option.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
                        break;
                    case "IsUnBlock":
                        option.IsUnBlock = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new option starts with both flags false, LocData and RandomPool null and
            // TargetType at its zero value.
            var option = new BattleSkillEvent.ShowHUDTextOption();
            ReadObject<T>(reader, option);
            return option;
        }
    }

    public class ES3UserType_BattleSkillEvent_ShowHUDTextOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element serializer's Instance when constructed.
        /// </summary>
        public ES3UserType_BattleSkillEvent_ShowHUDTextOptionArray() : base(typeof(BattleSkillEvent.ShowHUDTextOption[]), ES3UserType_BattleSkillEvent_ShowHUDTextOption.Instance)
        {
            Instance = this;
        }
    }
}
