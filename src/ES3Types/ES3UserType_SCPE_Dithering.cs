/*
 * Reads and writes the single active flag of SCPE.Dithering as a named ES3 property, and defines
 * an array type for Dithering[] built on the element type.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"active", "<displayName>k__BackingField"})]
	public class ES3UserType_SCPE_Dithering : ES3ScriptableObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_SCPE_Dithering() : base(typeof(SCPE.Dithering))
		{
			// The static Instance lets the array type below reach this object, and is overwritten
			// on each construction.
			Instance = this;
			priority = 1;
		}

		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
			var instance = (SCPE.Dithering)obj;
			
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SCPE.Dithering)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "active":
						instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						// Any stored name other than "active" has its value skipped so the reader
						// moves on to the next name.
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_SCPE_DitheringArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type's Instance is read now, so that type must be constructed first or the
		/// array type receives null.
		/// </summary>
		public ES3UserType_SCPE_DitheringArray() : base(typeof(SCPE.Dithering[]), ES3UserType_SCPE_Dithering.Instance)
		{
			Instance = this;
		}
	}
}
