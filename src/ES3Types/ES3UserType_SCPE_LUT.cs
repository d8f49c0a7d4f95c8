/*
 * Stores SCPE.LUT's mode, the static Bypass flag and the active flag as named ES3 properties, and
 * defines the LUT[] array type. Bypass is reached through the class, so every LUT writes the same
 * value, and loading any LUT sets it for all of them. The read loop assigns properties by name in
 * any order and skips the rest.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"mode", "Bypass", "active", "<displayName>k__BackingField"})]
    public class ES3UserType_SCPE_LUT : ES3ScriptableObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_SCPE_LUT() : base(typeof(SCPE.LUT))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (SCPE.LUT)obj;
            
            // The ModeParam serializer is looked up from the type manager rather than taken from a
            // fixed Instance.
            writer.WriteProperty("mode", instance.mode, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.LUT.ModeParam)));
            // Bypass is static, so this records the shared flag no matter which LUT is saved.
            writer.WriteProperty("Bypass", SCPE.LUT.Bypass, ES3Type_bool.Instance);
            writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (SCPE.LUT)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "mode":
                        instance.mode = reader.Read<SCPE.LUT.ModeParam>();
                        break;
                    case "Bypass":
                        // This sets the class-wide Bypass, affecting every LUT and not only this
                        // instance.
                        SCPE.LUT.Bypass = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "active":
                        instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        // An unrecognized name is skipped so the next name is read in step, and
                        // missing properties keep their values.
                        reader.Skip();
                        break;
                }
            }
        }
    }

    public class ES3UserType_SCPE_LUTArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This captures ES3UserType_SCPE_LUT.Instance as it is now, so null is passed if that type
		/// is not yet constructed.
		/// </summary>
		public ES3UserType_SCPE_LUTArray() : base(typeof(SCPE.LUT[]), ES3UserType_SCPE_LUT.Instance)
		{
			Instance = this;
		}
	}
}
