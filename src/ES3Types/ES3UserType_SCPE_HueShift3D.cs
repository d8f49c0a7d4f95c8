/*
 * Saves and loads SCPE.HueShift3D's colorSource, the static isOrtho flag, the DepthNormalsShader
 * reference and the active flag as named ES3 properties, and defines the HueShift3D[] array type.
 * isOrtho belongs to the class, so a save captures its current shared value, and a load sets it
 * for every HueShift3D. The shader is stored by reference. Reading matches names in any order and
 * skips unknown ones.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"colorSource", "isOrtho", "DepthNormalsShader", "active", "<displayName>k__BackingField"})]
    public class ES3UserType_SCPE_HueShift3D : ES3ScriptableObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_SCPE_HueShift3D() : base(typeof(SCPE.HueShift3D))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (SCPE.HueShift3D)obj;
            
            writer.WriteProperty("colorSource", instance.colorSource, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.HueShift3D.ColorSourceParameter)));
            // isOrtho is static, so this writes one value shared by all instances rather than
            // anything specific to this one.
            writer.WriteProperty("isOrtho", SCPE.HueShift3D.isOrtho, ES3Type_bool.Instance);
            // The shader is written by reference, not by value.
            writer.WritePropertyByRef("DepthNormalsShader", instance.DepthNormalsShader);
            writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (SCPE.HueShift3D)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "colorSource":
                        instance.colorSource = reader.Read<SCPE.HueShift3D.ColorSourceParameter>();
                        break;
                    case "isOrtho":
                        // Loading this overwrites the shared flag for every HueShift3D, including
                        // ones not being loaded.
                        SCPE.HueShift3D.isOrtho = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "DepthNormalsShader":
                        instance.DepthNormalsShader = reader.Read<UnityEngine.Shader>(ES3Type_Shader.Instance);
                        break;
                    case "active":
                        instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        // Skip moves the reader past the unmatched value so the next name is read
                        // correctly.
                        break;
                }
            }
        }
    }

    public class ES3UserType_SCPE_HueShift3DArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type's Instance is captured now, so constructing this before
		/// ES3UserType_SCPE_HueShift3D passes null.
		/// </summary>
		public ES3UserType_SCPE_HueShift3DArray() : base(typeof(SCPE.HueShift3D[]), ES3UserType_SCPE_HueShift3D.Instance)
		{
			Instance = this;
		}
	}
}
