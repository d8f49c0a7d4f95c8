/*
 * Writes and reads the active flag of SCPE.LensFlares as its only ES3 property, and defines a
 * LensFlares[] array type built on this serializer.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"active", "<displayName>k__BackingField"})]
	public class ES3UserType_SCPE_LensFlares : ES3ScriptableObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_SCPE_LensFlares() : base(typeof(SCPE.LensFlares))
		{
			// The static Instance is overwritten by each construction, and the array type reads
			// it.
			Instance = this;
			priority = 1;
		}

		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
			var instance = (SCPE.LensFlares)obj;
			
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SCPE.LensFlares)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "active":
						instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						// Values under unknown names are skipped, and a stream without "active"
						// leaves the flag as it was.
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_SCPE_LensFlaresArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer must be constructed before this, or
		/// ES3UserType_SCPE_LensFlares.Instance is still null here.
		/// </summary>
		public ES3UserType_SCPE_LensFlaresArray() : base(typeof(SCPE.LensFlares[]), ES3UserType_SCPE_LensFlares.Instance)
		{
			Instance = this;
		}
	}
}
