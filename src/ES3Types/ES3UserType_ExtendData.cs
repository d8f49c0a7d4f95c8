/*
 * Saves and loads ResourceData.ExtendData as two properties, the ExtraFolderPath string and the
 * LoadMethod enum. Reading matches stored keys by name, assigns the known ones and skips the rest.
 * The one-argument ReadObject<T> creates a new ExtendData and fills it through the two-argument
 * overload.
 */
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[Preserve]
	[ES3Properties(new string[]
	{
		"ExtraFolderPath",
		"LoadMethod"
	})]
	public class ES3UserType_ExtendData : ES3ObjectType
	{
		public ES3UserType_ExtendData() : base(typeof(ResourceData.ExtendData))
		{
			ES3UserType_ExtendData.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			ResourceData.ExtendData extendData = (ResourceData.ExtendData)obj;
			writer.WriteProperty("ExtraFolderPath", extendData.ExtraFolderPath, ES3Type_string.Instance);
			// LoadMethod is written with the generic enum type and read back as
			// EResourceLoadMethod.
			writer.WriteProperty("LoadMethod", extendData.LoadMethod, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			ResourceData.ExtendData extendData = (ResourceData.ExtendData)obj;
			foreach (string text in reader.Properties)
			{
				// A null name bypasses both key checks and is skipped below.
				if (text != null)
				{
					if (text == "ExtraFolderPath")
					{
						extendData.ExtraFolderPath = reader.Read<string>(ES3Type_string.Instance);
						continue;
					}
					if (text == "LoadMethod")
					{
						extendData.LoadMethod = reader.Read<EResourceLoadMethod>(ES3Type_enum.Instance);
						continue;
					}
				}
				reader.Skip();
			}
		}

		// Fields missing from the data keep the values a new ExtendData starts with.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			ResourceData.ExtendData extendData = new ResourceData.ExtendData();
			this.ReadObject<T>(reader, extendData);
			return extendData;
		}

		public static ES3Type Instance;
	}
}
