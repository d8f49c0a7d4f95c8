/*
 * Saves and loads MOD.Buff_RemoveGrabRoleOption with Easy Save 3, where its only stored value is a
 * string under the name SourceKey. Loading creates the object in the one-argument ReadObject and
 * fills it in the two-argument ReadObject. The array converter reads this class's static Instance
 * when it is built.
 */
namespace ES3Types {
    [UnityEngine.Scripting.PreserveAttribute]
    [global::ES3PropertiesAttribute(new string[] {"SourceKey"})]
    public class ES3UserType_MOD_Buff_RemoveGrabRoleOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_RemoveGrabRoleOption() : base(typeof(global::MOD.Buff_RemoveGrabRoleOption))
        {
            Instance = this;
            priority = 1;
        }

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::MOD.Buff_RemoveGrabRoleOption)obj;
            
            // The only value written; every other member of the object is left out of the saved
            // data.
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::MOD.Buff_RemoveGrabRoleOption)obj;
            // If SourceKey is absent, the field keeps the value it had at construction; if it
            // appears more than once, the last one wins.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Skips values under any other name so that the reader stays aligned.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Starts from the parameterless constructor and then applies whatever values were
            // read.
            var instance = new global::MOD.Buff_RemoveGrabRoleOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Buff_RemoveGrabRoleOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_RemoveGrabRoleOptionArray() : base(typeof(global::MOD.Buff_RemoveGrabRoleOption[]), ES3UserType_MOD_Buff_RemoveGrabRoleOption.Instance)
        {
            Instance = this;
        }
    }
}
