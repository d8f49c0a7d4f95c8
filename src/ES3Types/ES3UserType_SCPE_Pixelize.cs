/*
 * Writes and reads only SCPE.Pixelize's active flag as a named ES3 property, and defines an array
 * type for Pixelize[] that reuses this serializer.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"active", "<displayName>k__BackingField"})]
	public class ES3UserType_SCPE_Pixelize : ES3ScriptableObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_SCPE_Pixelize() : base(typeof(SCPE.Pixelize))
		{
			// Each construction replaces the static Instance, which the array type reads.
			Instance = this;
			priority = 1;
		}

		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
			var instance = (SCPE.Pixelize)obj;
			
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SCPE.Pixelize)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "active":
						instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						// Any other name has its value skipped, and without "active" in the stream
						// the flag is left as is.
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_SCPE_PixelizeArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This requires ES3UserType_SCPE_Pixelize to be constructed first, otherwise its Instance
		/// is null here.
		/// </summary>
		public ES3UserType_SCPE_PixelizeArray() : base(typeof(SCPE.Pixelize[]), ES3UserType_SCPE_Pixelize.Instance)
		{
			Instance = this;
		}
	}
}
