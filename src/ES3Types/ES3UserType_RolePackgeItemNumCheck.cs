/*
 * Lets Easy Save 3 store and restore RolePackgeItemNumCheck and arrays of it. The five fields are
 * written under fixed names in the order the ES3Properties list gives. They are read back in
 * whatever order the data holds them, matched by name. The object handler sets the static Instance
 * when it is constructed, and the array handler captures that value, so the element handler must
 * be created first.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "Target", "UseEquipsAndWeapon", "TarCheckNum", "State", "_key" })]
    public class ES3UserType_RolePackgeItemNumCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_RolePackgeItemNumCheck() : base(typeof(RolePackgeItemNumCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RolePackgeItemNumCheck)obj;
            writer.WriteProperty("Target", instance.Target, ES3UserType_GamePlayEvent_TargetData.Instance);
            writer.WriteProperty("UseEquipsAndWeapon", instance.UseEquipsAndWeapon, ES3Type_bool.Instance);
            // TarCheckNum goes through the int handler, so the full int range is kept, negatives
            // included.
            writer.WriteProperty("TarCheckNum", instance.TarCheckNum, ES3Type_int.Instance);
            writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
            writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RolePackgeItemNumCheck)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Target":
                        instance.Target = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
                        break;
                    case "UseEquipsAndWeapon":
                        instance.UseEquipsAndWeapon = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "TarCheckNum":
                        instance.TarCheckNum = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "State":
                        // The nested EState is read through the generic enum handler, with the
                        // target type given by the type argument.
                        instance.State = reader.Read<RolePackgeItemNumCheck.EState>(ES3Type_enum.Instance);
                        break;
                    case "_key":
                        instance._key = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    // Any other name, for example one written by a type with extra fields, is
                    // skipped rather than failing the load.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Fills a new instance through the overload above, so fields absent from the data keep
            // the defaults the object was created with.
            var instance = new RolePackgeItemNumCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_RolePackgeItemNumCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_RolePackgeItemNumCheckArray() : base(typeof(RolePackgeItemNumCheck[]), ES3UserType_RolePackgeItemNumCheck.Instance)
        {
            Instance = this;
        }
    }
}
