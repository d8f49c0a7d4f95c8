/*
 * Serializes RecordSignEditorConfig for Easy Save 3. Only Filter, ShowObj and RTEShowRecord are
 * written and read. RTEShowRecord is nested through the RecordSignConfig serializer's static
 * Instance, so that serializer must exist before this one writes or reads.
 */
#pragma warning disable 219
using System;
using UnityEngine;
using System.Linq;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"RecordSign", "currentType", "Filter", "ShowObj", "RTEShowRecord"})]
	public class ES3UserType_RecordSignEditorConfig : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RecordSignEditorConfig() : base(typeof(RecordSignEditorConfig))
		{ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (RecordSignEditorConfig)obj;
			writer.WriteProperty("Filter", instance.Filter, ES3Type_string.Instance);
			// ShowObj is declared as object, so its serializer is looked up for System.Object
			// rather than for a concrete type.
			writer.WriteProperty("ShowObj", instance.ShowObj, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Object)));
			writer.WriteProperty("RTEShowRecord", instance.RTEShowRecord, ES3UserType_RecordSignConfig.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (RecordSignEditorConfig)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Filter":
						instance.Filter = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ShowObj":
						// No ES3Type is passed, so the reader selects one itself for the object
						// value.
						instance.ShowObj = reader.Read<System.Object>();
						break;
					case "RTEShowRecord":
						// Reads the nested config through the RecordSignConfig serializer. It goes
						// through that serializer's own read path, property names and defaults
						// included.
						instance.RTEShowRecord = reader.Read<RecordSignConfig>(ES3UserType_RecordSignConfig.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new RecordSignEditorConfig();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_RecordSignEditorConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_RecordSignEditorConfigArray() : base(typeof(RecordSignEditorConfig[]), ES3UserType_RecordSignEditorConfig.Instance)
		{
			Instance = this;
		}
	}
}
