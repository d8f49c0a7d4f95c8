/*
 * Serializes SCPE.Overlay's blendMode parameter and active flag as named ES3 properties, and
 * defines the Overlay[] array type on top of this serializer. Reading matches each stored name to
 * its field, so order does not matter. Names it does not recognize are skipped, and fields with no
 * stored value keep theirs.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"blendMode", "active", "<displayName>k__BackingField"})]
    public class ES3UserType_SCPE_Overlay : ES3ScriptableObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_SCPE_Overlay() : base(typeof(SCPE.Overlay))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (SCPE.Overlay)obj;
            
            // blendMode uses the serializer found for BlendModeParameter, looked up each time by
            // type.
            writer.WriteProperty("blendMode", instance.blendMode, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.Overlay.BlendModeParameter)));
            writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (SCPE.Overlay)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "blendMode":
                        // The reader picks the serializer for BlendModeParameter from the type
                        // argument.
                        instance.blendMode = reader.Read<SCPE.Overlay.BlendModeParameter>();
                        break;
                    case "active":
                        instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        // Skip discards the value so the following name lines up.
                        reader.Skip();
                        break;
                }
            }
        }
    }

    public class ES3UserType_SCPE_OverlayArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type's Instance is captured at construction, so it must already be set or
		/// null is passed.
		/// </summary>
		public ES3UserType_SCPE_OverlayArray() : base(typeof(SCPE.Overlay[]), ES3UserType_SCPE_Overlay.Instance)
		{
			Instance = this;
		}
	}
}
