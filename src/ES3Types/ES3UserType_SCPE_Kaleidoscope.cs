/*
 * Writes and reads only SCPE.Kaleidoscope's active flag as a named ES3 property, and defines an
 * array type for Kaleidoscope[] that reuses this serializer.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"active", "<displayName>k__BackingField"})]
	public class ES3UserType_SCPE_Kaleidoscope : ES3ScriptableObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_SCPE_Kaleidoscope() : base(typeof(SCPE.Kaleidoscope))
		{
			// Instance is static and replaced on each construction, and the array type below reads
			// it.
			Instance = this;
			priority = 1;
		}

		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
			var instance = (SCPE.Kaleidoscope)obj;
			
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SCPE.Kaleidoscope)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "active":
						instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						// Names other than "active" are skipped value and all, and an absent
						// "active" leaves the flag unchanged.
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_SCPE_KaleidoscopeArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passing ES3UserType_SCPE_Kaleidoscope.Instance requires that type to be built first,
		/// otherwise null is passed.
		/// </summary>
		public ES3UserType_SCPE_KaleidoscopeArray() : base(typeof(SCPE.Kaleidoscope[]), ES3UserType_SCPE_Kaleidoscope.Instance)
		{
			Instance = this;
		}
	}
}
