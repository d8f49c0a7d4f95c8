/*
 * Writes and reads only SCPE.RadialBlur's active flag as a named ES3 property, and defines a
 * RadialBlur[] array type built on the element serializer.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"active", "<displayName>k__BackingField"})]
	public class ES3UserType_SCPE_RadialBlur : ES3ScriptableObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_SCPE_RadialBlur() : base(typeof(SCPE.RadialBlur))
		{
			// Instance is static and overwritten on each construction, and the array type reads
			// it.
			Instance = this;
			priority = 1;
		}

		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
			var instance = (SCPE.RadialBlur)obj;
			
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SCPE.RadialBlur)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "active":
						instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						// Values under unknown names are skipped, and an absent "active" leaves
						// the flag unchanged.
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_SCPE_RadialBlurArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element Instance is captured now, so constructing this before
		/// ES3UserType_SCPE_RadialBlur passes null.
		/// </summary>
		public ES3UserType_SCPE_RadialBlurArray() : base(typeof(SCPE.RadialBlur[]), ES3UserType_SCPE_RadialBlur.Instance)
		{
			Instance = this;
		}
	}
}
