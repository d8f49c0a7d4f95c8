/*
 * Saves and loads SCPE.EdgeDetection's mode, its DepthNormalsShader reference and its active flag
 * as named ES3 properties, and defines the array type for EdgeDetection[]. On write, the mode goes
 * through a serializer looked up by type, and the shader is stored by reference. On read, each
 * name in the stream selects which field to assign, so missing names leave fields untouched and
 * unknown names are skipped.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"mode", "DepthNormalsShader", "active", "<displayName>k__BackingField"})]
    public class ES3UserType_SCPE_EdgeDetection : ES3ScriptableObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_SCPE_EdgeDetection() : base(typeof(SCPE.EdgeDetection))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (SCPE.EdgeDetection)obj;
            
            writer.WriteProperty("mode", instance.mode, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.EdgeDetection.EdgeDetectionMode)));
            // The shader is written by reference rather than by value, unlike the other two
            // properties.
            writer.WritePropertyByRef("DepthNormalsShader", instance.DepthNormalsShader);
            writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (SCPE.EdgeDetection)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "mode":
                        instance.mode = reader.Read<SCPE.EdgeDetection.EdgeDetectionMode>();
                        break;
                    case "DepthNormalsShader":
                        // The shader is read back with the ES3 Shader serializer and assigned in
                        // place of the current reference.
                        instance.DepthNormalsShader = reader.Read<UnityEngine.Shader>(ES3Type_Shader.Instance);
                        break;
                    case "active":
                        instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        // Skipping the value of an unrecognized name keeps the next loop iteration
                        // on a property boundary.
                        reader.Skip();
                        break;
                }
            }
        }
    }

    public class ES3UserType_SCPE_EdgeDetectionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_SCPE_EdgeDetectionArray() : base(typeof(SCPE.EdgeDetection[]), ES3UserType_SCPE_EdgeDetection.Instance)
		{
			Instance = this;
		}
	}
}
