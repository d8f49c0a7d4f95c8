/*
 * Serializes SCPE.Kuwahara's mode parameter and active flag as named ES3 properties, and defines
 * the array type for Kuwahara[]. The writer stores both properties. The reader assigns each one it
 * finds by name, so their order in the stream is irrelevant. The array serializer is built on the
 * element serializer's static Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"mode", "active", "<displayName>k__BackingField"})]
    public class ES3UserType_SCPE_Kuwahara : ES3ScriptableObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_SCPE_Kuwahara() : base(typeof(SCPE.Kuwahara))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (SCPE.Kuwahara)obj;
            
            // KuwaharaModeParam's serializer comes from a lookup by type on each write.
            writer.WriteProperty("mode", instance.mode, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.Kuwahara.KuwaharaModeParam)));
            writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (SCPE.Kuwahara)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "mode":
                        // No serializer is given here, so the reader resolves it from
                        // KuwaharaModeParam.
                        instance.mode = reader.Read<SCPE.Kuwahara.KuwaharaModeParam>();
                        break;
                    case "active":
                        instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        // Skipping keeps the reader aligned, and fields with no stored property
                        // are not reset.
                        reader.Skip();
                        break;
                }
            }
        }
    }

    public class ES3UserType_SCPE_KuwaharaArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element Instance is read when this constructor runs, so it is null unless
		/// ES3UserType_SCPE_Kuwahara was built earlier.
		/// </summary>
		public ES3UserType_SCPE_KuwaharaArray() : base(typeof(SCPE.Kuwahara[]), ES3UserType_SCPE_Kuwahara.Instance)
		{
			Instance = this;
		}
	}
}
