/*
 * Saves and loads the single active flag of SCPE.Posterize as a named ES3 property, and defines a
 * Posterize[] array type that wraps this serializer.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"active", "<displayName>k__BackingField"})]
	public class ES3UserType_SCPE_Posterize : ES3ScriptableObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_SCPE_Posterize() : base(typeof(SCPE.Posterize))
		{
			// The static Instance holds the latest constructed serializer, which the array type
			// below uses.
			Instance = this;
			priority = 1;
		}

		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
			var instance = (SCPE.Posterize)obj;
			
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SCPE.Posterize)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "active":
						instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						// Unrecognized names are skipped so reading stays aligned, and a missing
						// "active" keeps the current flag.
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_SCPE_PosterizeArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_SCPE_Posterize.Instance is read when this runs, so it is null if that type
		/// was not built beforehand.
		/// </summary>
		public ES3UserType_SCPE_PosterizeArray() : base(typeof(SCPE.Posterize[]), ES3UserType_SCPE_Posterize.Instance)
		{
			Instance = this;
		}
	}
}
