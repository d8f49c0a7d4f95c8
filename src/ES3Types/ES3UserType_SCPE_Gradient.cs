/*
 * Serializes SCPE.Gradient's input and mode parameters and its active flag as named ES3
 * properties, and defines the Gradient[] array type on top of the element serializer. Writing
 * emits all three properties. Reading assigns whichever of them the stream holds, in any order.
 * Each constructor records itself in a static Instance, and the array constructor reads the
 * element's Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"input", "mode", "active", "<displayName>k__BackingField"})]
    public class ES3UserType_SCPE_Gradient : ES3ScriptableObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_SCPE_Gradient() : base(typeof(SCPE.Gradient))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (SCPE.Gradient)obj;
            
            // The "input" key holds a GradientModeParameter, while "mode" below holds a
            // BlendModeParameter, so the two keys must not be swapped.
            writer.WriteProperty("input", instance.input, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.Gradient.GradientModeParameter)));
            writer.WriteProperty("mode", instance.mode, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.Gradient.BlendModeParameter)));
            writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (SCPE.Gradient)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "input":
                        instance.input = reader.Read<SCPE.Gradient.GradientModeParameter>();
                        break;
                    case "mode":
                        // This assigns the blend parameter, matching the type that the write
                        // method used for the "mode" key.
                        instance.mode = reader.Read<SCPE.Gradient.BlendModeParameter>();
                        break;
                    case "active":
                        instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        // Skipping unknown names lets older or extra properties pass through
                        // without breaking the loop.
                        reader.Skip();
                        break;
                }
            }
        }
    }

    public class ES3UserType_SCPE_GradientArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_SCPE_Gradient.Instance is read at this point, so it is null here unless that
		/// constructor has already run.
		/// </summary>
		public ES3UserType_SCPE_GradientArray() : base(typeof(SCPE.Gradient[]), ES3UserType_SCPE_Gradient.Instance)
		{
			Instance = this;
		}
	}
}
