/*
 * Stores SCPE.Fog's fogMode, colorSource, the static LightDirection and the active flag as named
 * ES3 properties, and defines an array type for Fog[]. LightDirection is read and written through
 * the class rather than through the instance. Saving any Fog therefore records the shared value,
 * and loading any Fog replaces it for every Fog. The read loop matches stored names and skips
 * unknown ones.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"fogMode", "colorSource", "LightDirection", "active", "<displayName>k__BackingField"})]
    public class ES3UserType_SCPE_Fog : ES3ScriptableObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_SCPE_Fog() : base(typeof(SCPE.Fog))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (SCPE.Fog)obj;
            
            // fogMode and colorSource are different parameter types, and each gets its serializer
            // looked up by its own type.
            writer.WriteProperty("fogMode", instance.fogMode, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.Fog.FogModeParameter)));
            writer.WriteProperty("colorSource", instance.colorSource, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.Fog.FogColorSourceParameter)));
            // LightDirection is static, so this writes the same vector whichever Fog is being
            // saved.
            writer.WriteProperty("LightDirection", SCPE.Fog.LightDirection, ES3Type_Vector3.Instance);
            writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (SCPE.Fog)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "fogMode":
                        instance.fogMode = reader.Read<SCPE.Fog.FogModeParameter>();
                        break;
                    case "colorSource":
                        instance.colorSource = reader.Read<SCPE.Fog.FogColorSourceParameter>();
                        break;
                    case "LightDirection":
                        // Assigning the static field here changes the light direction seen by all
                        // Fog objects, not just this instance.
                        SCPE.Fog.LightDirection = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
                        break;
                    case "active":
                        instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        // An unknown name has its value skipped, and any property not found in the
                        // stream keeps its prior value.
                        reader.Skip();
                        break;
                }
            }
        }
    }

    public class ES3UserType_SCPE_FogArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The array type is built from ES3UserType_SCPE_Fog.Instance as it stands now, so null is
		/// passed if that type is not yet constructed.
		/// </summary>
		public ES3UserType_SCPE_FogArray() : base(typeof(SCPE.Fog[]), ES3UserType_SCPE_Fog.Instance)
		{
			Instance = this;
		}
	}
}
