/*
 * Easy Save 3 converter for HallModuleData, which holds the selected and editor module keys as
 * strings plus a list of story modules. Writes go out by name; reads loop over the names present,
 * assign the known ones and skip the others. Objects created for loading come from the
 * parameterless constructor before their fields are filled.
 */
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SelectModuleKey", "EditorModuleKey", "StoryModules")]
	public class ES3UserType_HallModuleData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_HallModuleData() : base(typeof(HallModuleData))
		{ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (HallModuleData)obj;
			writer.WriteProperty("SelectModuleKey", instance.SelectModuleKey, ES3Type_string.Instance);
			writer.WriteProperty("EditorModuleKey", instance.EditorModuleKey, ES3Type_string.Instance);
			writer.WriteProperty("StoryModules", instance.StoryModules, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<StoryModuleData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (HallModuleData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SelectModuleKey":
						instance.SelectModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "EditorModuleKey":
						instance.EditorModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "StoryModules":
						instance.StoryModules = reader.Read<List<StoryModuleData>>();
						break;
					// Skip keeps the stream aligned when a name has no case, so later properties
					// still read correctly.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new HallModuleData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_HallModuleDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element converter's static Instance at construction time.
		/// </summary>
		public ES3UserType_HallModuleDataArray() : base(typeof(HallModuleData[]), ES3UserType_HallModuleData.Instance)
		{
			Instance = this;
		}
	}
}
