/*
 * Serializes ResourceLibraryData for Easy Save 3 as two properties. ResourceDatas is a list of
 * ResourceData whose serializer is looked up by type. ResMap is written with the
 * ES3UserType_ResourceReferenceConfigure serializer. Reading matches stored names to fields and
 * skips the rest. A new instance is created before filling.
 */
#pragma warning disable 219
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"ResourceDatas", "ResMap"})]
	public class ES3UserType_ResourceLibraryData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ResourceLibraryData() : base(typeof(ResourceLibraryData))
		{ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (ResourceLibraryData)obj;
			// The List<ResourceData> serializer is resolved through ES3TypeMgr when writing. Each
			// element is then handled by whatever serializer that manager has for ResourceData.
			writer.WriteProperty("ResourceDatas", instance.ResourceDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ResourceData>)));
			// ResMap uses a fixed user serializer taken from its static Instance. That serializer
			// must already be constructed when this line runs.
			writer.WriteProperty("ResMap", instance.ResMap, ES3UserType_ResourceReferenceConfigure.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (ResourceLibraryData)obj;
			// Names are matched one by one. Unknown ones are skipped so the reader moves past
			// their value. A field with no stored property keeps the value it had on the object
			// passed in.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ResourceDatas":
						instance.ResourceDatas = reader.Read<System.Collections.Generic.List<ResourceData>>();
						break;
					case "ResMap":
						instance.ResMap = reader.Read<ResourceReferenceConfigure>(ES3UserType_ResourceReferenceConfigure.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new ResourceLibraryData();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_ResourceLibraryDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Uses ES3UserType_ResourceLibraryData.Instance as its element type. This constructor must
		/// run after the element serializer's, or that value is null.
		/// </summary>
		public ES3UserType_ResourceLibraryDataArray() : base(typeof(ResourceLibraryData[]), ES3UserType_ResourceLibraryData.Instance)
		{
			Instance = this;
		}
	}
}
