/*
 * Saves and loads only the active flag of SCPE.Danger with ES3, and defines the matching array
 * type for Danger[].
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"active", "<displayName>k__BackingField"})]
	public class ES3UserType_SCPE_Danger : ES3ScriptableObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_SCPE_Danger() : base(typeof(SCPE.Danger))
		{
			// Each construction overwrites the static Instance, so it holds the most recently
			// built object.
			Instance = this;
			priority = 1;
		}

		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
			var instance = (SCPE.Danger)obj;
			
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SCPE.Danger)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "active":
						instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						// Unknown names are skipped so reading stays aligned, and if "active" is
						// missing the instance keeps its current flag.
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_SCPE_DangerArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This reads ES3UserType_SCPE_Danger.Instance at construction, so if the element type has
		/// not been built yet, null is passed as the element type.
		/// </summary>
		public ES3UserType_SCPE_DangerArray() : base(typeof(SCPE.Danger[]), ES3UserType_SCPE_Danger.Instance)
		{
			Instance = this;
		}
	}
}
