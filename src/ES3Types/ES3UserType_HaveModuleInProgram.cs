/*
 * Serializes HaveModuleInProgram through Easy Save 3 as two fields, the IsNone flag and the _key
 * string, which are written by name and matched back by name on load. ReadObject without a target
 * creates a fresh instance and fills it through the same switch.
 */
namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"IsNone", "_key"})]
	public class ES3UserType_HaveModuleInProgram : ES3ObjectType {
		public static ES3Type Instance;

		public ES3UserType_HaveModuleInProgram() : base(typeof(HaveModuleInProgram))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (HaveModuleInProgram)obj;
			
			writer.WriteProperty("IsNone", instance.IsNone, ES3Type_bool.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (HaveModuleInProgram)obj;
			// Either field may be absent from a save, in which case it keeps the value the
			// instance already had.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsNone":
						instance.IsNone = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unknown names are skipped so that their values do not shift the read
						// position for the names that follow.
						reader.Skip();
						break;
				}
			}
		}

		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new HaveModuleInProgram();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	
	public class ES3UserType_HaveModuleInProgramArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on ES3UserType_HaveModuleInProgram having been constructed first, since its
		/// Instance is captured here.
		/// </summary>
		public ES3UserType_HaveModuleInProgramArray() : base(typeof(HaveModuleInProgram[]), ES3UserType_HaveModuleInProgram.Instance)
		{
			Instance = this;
		}
	}
}
