/*
 * Converts DirectDamageInitiativeOption objects to and from save data: a nested Damage value
 * through its own serializer, several bool flags, a float DamageRatio, an int BuffId and the
 * _baseKey string. Public members are read and written directly, while _baseKey goes through the
 * writer's and reader's private-field helpers by name. Loading creates the option with its
 * parameterless constructor and assigns each saved property it recognises. The array serializer
 * reuses this one for each element of an option array.
 */
namespace ES3Types
{
    /// <summary>
    /// _baseKey is private to the base option, so it is written and read by field name.
    /// </summary>
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] {"Damage", "IsMaxDamage", "IsDirectDamage", "IsCritical", "DamageRatio", "IsBuffLayer", "BuffId", "IsAwait", "_baseKey"})]
    public class ES3UserType_DirectDamageInitiativeOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_DirectDamageInitiativeOption() : base(typeof(global::DirectDamageInitiativeOption))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::DirectDamageInitiativeOption)obj;
            
            // Damage is handled by ES3UserType_MOD_DamageData.Instance, which must already be
            // constructed for this write and the matching read.
            writer.WriteProperty("Damage", instance.Damage, ES3UserType_MOD_DamageData.Instance);
            writer.WriteProperty("IsMaxDamage", instance.IsMaxDamage, ES3Type_bool.Instance);
            writer.WriteProperty("IsDirectDamage", instance.IsDirectDamage, ES3Type_bool.Instance);
            writer.WriteProperty("IsCritical", instance.IsCritical, ES3Type_bool.Instance);
            writer.WriteProperty("DamageRatio", instance.DamageRatio, ES3Type_float.Instance);
            writer.WriteProperty("IsBuffLayer", instance.IsBuffLayer, ES3Type_bool.Instance);
            writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
            writer.WriteProperty("IsAwait", instance.IsAwait, ES3Type_bool.Instance);
            // Unlike the other properties, no serializer is named here; the writer fetches the
            // field's value from the instance by its name.
            writer.WritePrivateField("_baseKey", instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::DirectDamageInitiativeOption)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "Damage":
                        instance.Damage = reader.Read<global::MOD.DamageData>(ES3UserType_MOD_DamageData.Instance);
                        break;
                    case "IsMaxDamage":
                        instance.IsMaxDamage = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsDirectDamage":
                        instance.IsDirectDamage = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsCritical":
                        instance.IsCritical = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "DamageRatio":
                        instance.DamageRatio = reader.Read<System.Single>(ES3Type_float.Instance);
                        break;
                    case "IsBuffLayer":
                        instance.IsBuffLayer = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "BuffId":
                        instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "IsAwait":
                        instance.IsAwait = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "_baseKey":
                        // Reads the string first, then stores it into the field by name. If
                        // _baseKey is renamed in the option class, this string and the one in
                        // WriteObject must change with it.
                        reader.SetPrivateField("_baseKey", reader.Read<System.String>(), instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new option is built before reading, so a save lacking _baseKey leaves that field
            // at whatever the constructor sets.
            var instance = new global::DirectDamageInitiativeOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_DirectDamageInitiativeOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Takes the option serializer's Instance as its element serializer when constructed, so
        /// that serializer must exist first.
        /// </summary>
        public ES3UserType_DirectDamageInitiativeOptionArray() : base(typeof(global::DirectDamageInitiativeOption[]), ES3UserType_DirectDamageInitiativeOption.Instance)
        {
            Instance = this;
        }
    }
}
