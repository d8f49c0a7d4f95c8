/*
 * Saves and loads BattleSkillEvent.SetRoleLayerOption with ES3. Its one field, Layer, is written
 * as an int property and read back by name. The array type reuses this serializer for each
 * element.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Layer")]
    public class ES3UserType_BattleSkillEvent_SetRoleLayerOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_SetRoleLayerOption() : base(typeof(BattleSkillEvent.SetRoleLayerOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var option = (BattleSkillEvent.SetRoleLayerOption)obj;
            writer.WriteProperty("Layer", option.Layer, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var option = (BattleSkillEvent.SetRoleLayerOption)obj;
            // Any property other than Layer is skipped, which keeps the reader in step for
            // whatever follows.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Layer":
                        option.Layer = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // If the save lacks Layer, the new option keeps the int default of 0.
            var option = new BattleSkillEvent.SetRoleLayerOption();
            ReadObject<T>(reader, option);
            return option;
        }
    }

    public class ES3UserType_BattleSkillEvent_SetRoleLayerOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element serializer's Instance while this constructor runs, so that serializer
        /// must already exist.
        /// </summary>
        public ES3UserType_BattleSkillEvent_SetRoleLayerOptionArray() : base(typeof(BattleSkillEvent.SetRoleLayerOption[]), ES3UserType_BattleSkillEvent_SetRoleLayerOption.Instance)
        {
            Instance = this;
        }
    }
}
