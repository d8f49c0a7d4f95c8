/*
 * Serializes SCPE.DoubleVision by writing its mode and active fields as named ES3 properties, and
 * restores them by matching each stored name. The array type for DoubleVision[] reuses the element
 * serializer through its static Instance. Stored properties can arrive in any order, and unknown
 * ones are skipped.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"mode", "active", "<displayName>k__BackingField"})]
    public class ES3UserType_SCPE_DoubleVision : ES3ScriptableObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_SCPE_DoubleVision() : base(typeof(SCPE.DoubleVision))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (SCPE.DoubleVision)obj;
            
            // The mode is a DoubleVisionMode value, and its serializer is fetched from the type
            // manager by type instead of through a fixed Instance.
            writer.WriteProperty("mode", instance.mode, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.DoubleVision.DoubleVisionMode)));
            writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (SCPE.DoubleVision)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "mode":
                        // Unlike "active", no serializer is passed here, so the reader works out
                        // the one to use from the type argument alone.
                        instance.mode = reader.Read<SCPE.DoubleVision.DoubleVisionMode>();
                        break;
                    case "active":
                        instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        // Skipping keeps the reader on the next property name, and fields the
                        // stream lacks are left as they were.
                        reader.Skip();
                        break;
                }
            }
        }
    }

    public class ES3UserType_SCPE_DoubleVisionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is captured when this runs, so it is null if
		/// ES3UserType_SCPE_DoubleVision has not been constructed yet.
		/// </summary>
		public ES3UserType_SCPE_DoubleVisionArray() : base(typeof(SCPE.DoubleVision[]), ES3UserType_SCPE_DoubleVision.Instance)
		{
			Instance = this;
		}
	}
}
