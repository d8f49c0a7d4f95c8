/*
 * Converts MOD.Buff_RandomSelectSkillAndTargetOption to and from Easy Save 3 data as an int Id and
 * a string. WriteObject writes the two by name. The one-argument ReadObject creates an object, and
 * the two-argument ReadObject assigns whichever of the two names appear. The array converter reads
 * this class's static Instance at construction, so this converter has to be built before it.
 */
namespace ES3Types {
    [UnityEngine.Scripting.PreserveAttribute]
    [global::ES3PropertiesAttribute(new string[] {"Id", "SourceKey"})]
    public class ES3UserType_MOD_Buff_RandomSelectSkillAndTargetOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_RandomSelectSkillAndTargetOption() : base(typeof(global::MOD.Buff_RandomSelectSkillAndTargetOption))
        {
            Instance = this;
            priority = 1;
        }

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::MOD.Buff_RandomSelectSkillAndTargetOption)obj;
            
            // These names are the keys that ReadObject's case labels match, so renaming one side
            // alone makes that value be skipped on load.
            writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::MOD.Buff_RandomSelectSkillAndTargetOption)obj;
            // Processes the stored names in order. A missing one leaves its field as is, and a
            // repeated one overwrites the earlier value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Id":
                        instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Unknown names have their values consumed so that parsing continues at the
                    // next name.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Built by the parameterless constructor and then filled in place.
            var instance = new global::MOD.Buff_RandomSelectSkillAndTargetOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Buff_RandomSelectSkillAndTargetOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        /// <summary>
        /// Null is passed here if the element converter was not constructed first.
        /// </summary>
        public ES3UserType_MOD_Buff_RandomSelectSkillAndTargetOptionArray() : base(typeof(global::MOD.Buff_RandomSelectSkillAndTargetOption[]), ES3UserType_MOD_Buff_RandomSelectSkillAndTargetOption.Instance)
        {
            Instance = this;
        }
    }
}
