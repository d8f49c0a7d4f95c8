/*
 * Saves and loads SCPE.Mosaic's mode parameter and active flag as named ES3 properties, and
 * defines the Mosaic[] array type. The write method emits both properties. The read method matches
 * names from the stream in any order and skips others. The array serializer depends on the element
 * serializer's static Instance being set.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"mode", "active", "<displayName>k__BackingField"})]
    public class ES3UserType_SCPE_Mosaic : ES3ScriptableObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_SCPE_Mosaic() : base(typeof(SCPE.Mosaic))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (SCPE.Mosaic)obj;
            
            // MosaicModeParam's serializer is looked up by type from the type manager on each
            // write.
            writer.WriteProperty("mode", instance.mode, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.Mosaic.MosaicModeParam)));
            writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (SCPE.Mosaic)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "mode":
                        // No serializer argument is given, so the reader derives one from
                        // MosaicModeParam.
                        instance.mode = reader.Read<SCPE.Mosaic.MosaicModeParam>();
                        break;
                    case "active":
                        instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        // Unknown properties are skipped, and missing ones leave the instance
                        // unchanged.
                        reader.Skip();
                        break;
                }
            }
        }
    }

    public class ES3UserType_SCPE_MosaicArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// If ES3UserType_SCPE_Mosaic has not been constructed, its Instance is null and that null
		/// is passed as the element type.
		/// </summary>
		public ES3UserType_SCPE_MosaicArray() : base(typeof(SCPE.Mosaic[]), ES3UserType_SCPE_Mosaic.Instance)
		{
			Instance = this;
		}
	}
}
