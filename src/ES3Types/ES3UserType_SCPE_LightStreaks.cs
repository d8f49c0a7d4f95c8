/*
 * Serializes SCPE.LightStreaks' quality parameter and active flag as named ES3 properties, and
 * defines the LightStreaks[] array type. The "quality" key carries a BlurMethodParameter. Write
 * and read must use the same key for it. Reading assigns by name, and any property missing from
 * the stream keeps its current value.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"quality", "active", "<displayName>k__BackingField"})]
    public class ES3UserType_SCPE_LightStreaks : ES3ScriptableObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_SCPE_LightStreaks() : base(typeof(SCPE.LightStreaks))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (SCPE.LightStreaks)obj;
            
            // The stored key is "quality", but its serializer is the one looked up for
            // BlurMethodParameter.
            writer.WriteProperty("quality", instance.quality, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.LightStreaks.BlurMethodParameter)));
            writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (SCPE.LightStreaks)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "quality":
                        // The reader resolves the serializer from BlurMethodParameter, because
                        // none is passed.
                        instance.quality = reader.Read<SCPE.LightStreaks.BlurMethodParameter>();
                        break;
                    case "active":
                        instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        // Skipping unknown names keeps the loop on property boundaries.
                        reader.Skip();
                        break;
                }
            }
        }
    }

    public class ES3UserType_SCPE_LightStreaksArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_SCPE_LightStreaks.Instance is read here, so that type has to be constructed
		/// first or null is passed.
		/// </summary>
		public ES3UserType_SCPE_LightStreaksArray() : base(typeof(SCPE.LightStreaks[]), ES3UserType_SCPE_LightStreaks.Instance)
		{
			Instance = this;
		}
	}
}
