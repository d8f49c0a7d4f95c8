/*
 * Saves and loads the mode and active fields of SCPE.ColorSplit through the ES3 serializer, and
 * defines a matching type for ColorSplit[] arrays. The write method stores each field as a named
 * property. The read method walks whatever names the stream holds and assigns the matching field,
 * so the stored order does not matter. Each constructor stores the new object in a static Instance
 * field. The array type reads the element type's Instance at the moment it is built.
 */
namespace ES3Types
{
    /// <summary>
    /// Preserve stops Unity's managed code stripping from removing this class.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"mode", "active", "<displayName>k__BackingField"})]
    public class ES3UserType_SCPE_ColorSplit : ES3ScriptableObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_SCPE_ColorSplit() : base(typeof(SCPE.ColorSplit))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (SCPE.ColorSplit)obj;
            
            // The serializer for SplitModeParam is looked up by type each time this method runs.
            writer.WriteProperty("mode", instance.mode, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.ColorSplit.SplitModeParam)));
            writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (SCPE.ColorSplit)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "mode":
                        instance.mode = reader.Read<SCPE.ColorSplit.SplitModeParam>();
                        break;
                    case "active":
                        instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        // Skip consumes the unknown property's value so the next name lines up,
                        // and fields absent from the stream keep their current values.
                        reader.Skip();
                        break;
                }
            }
        }
    }

    public class ES3UserType_SCPE_ColorSplitArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_SCPE_ColorSplitArray() : base(typeof(SCPE.ColorSplit[]), ES3UserType_SCPE_ColorSplit.Instance)
		{
			Instance = this;
		}
	}
}
