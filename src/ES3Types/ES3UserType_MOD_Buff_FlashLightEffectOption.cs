/*
 * Saves and loads MOD.Buff_FlashLightEffectOption for Easy Save 3 by writing its four fields as
 * named properties and reading them back by name. The constructor stores this serializer in the
 * static Instance, and the companion array type uses that as its element serializer. When a new
 * object is needed, the parameterless ReadObject constructs the buff and then fills it. A property
 * missing from the save leaves that field at its constructed value: a save holding only
 * TargetValue = 3 loads as TargetValue 3, RewardDiceCount 0 and TriggerRemoveEffect false.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "TargetValue", "RewardDiceCount", "TriggerRemoveEffect", "SourceKey" })]
    public class ES3UserType_MOD_Buff_FlashLightEffectOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_FlashLightEffectOption() : base(typeof(MOD.Buff_FlashLightEffectOption))
        {
            Instance = this;
            priority = 1;
        }

        // The names written here must match the case labels in ReadObject, or the saved value is
        // skipped when loading.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var buff = (MOD.Buff_FlashLightEffectOption)obj;
            writer.WriteProperty("TargetValue", buff.TargetValue, ES3Type_int.Instance);
            writer.WriteProperty("RewardDiceCount", buff.RewardDiceCount, ES3Type_int.Instance);
            writer.WriteProperty("TriggerRemoveEffect", buff.TriggerRemoveEffect, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", buff.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var buff = (MOD.Buff_FlashLightEffectOption)obj;
            // Properties are handled in whatever order they appear in the save, so the write order
            // above does not matter for loading.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "TargetValue":
                        buff.TargetValue = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "RewardDiceCount":
                        buff.RewardDiceCount = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "TriggerRemoveEffect":
                        buff.TriggerRemoveEffect = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        buff.SourceKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    // Skipping an unrecognised property consumes its value so the loop can go on
                    // to the next one.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var buff = new MOD.Buff_FlashLightEffectOption();
            ReadObject<T>(reader, buff);
            return buff;
        }
    }

    public class ES3UserType_MOD_Buff_FlashLightEffectOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// ES3UserType_MOD_Buff_FlashLightEffectOption.Instance is read when this constructor runs,
        /// so the element serializer must already be constructed.
        /// </summary>
        public ES3UserType_MOD_Buff_FlashLightEffectOptionArray() : base(typeof(MOD.Buff_FlashLightEffectOption[]), ES3UserType_MOD_Buff_FlashLightEffectOption.Instance)
        {
            Instance = this;
        }
    }
}
