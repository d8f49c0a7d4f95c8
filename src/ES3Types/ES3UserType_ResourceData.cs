/*
 * Serializes ResourceData for Easy Save 3: a resource-type enum, an int content id, three strings
 * and a nested ExtendData. WriteObject writes the six properties by name. ReadObject assigns them
 * back by name. ResourceData.ExtendData is handled by the ES3UserType_ExtendData serializer
 * through its static Instance, which therefore has to be constructed before this type writes or
 * reads.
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
	[ES3PropertiesAttribute(new string[]{"ResourceType", "ContentTypeId", "Key", "Path", "Ext", "Extend"})]
	public class ES3UserType_ResourceData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ResourceData() : base(typeof(ResourceData))
		{ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (ResourceData)obj;
			writer.WriteProperty("ResourceType", instance.ResourceType, ES3Type_enum.Instance);
			writer.WriteProperty("ContentTypeId", instance.ContentTypeId, ES3Type_int.Instance);
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WriteProperty("Path", instance.Path, ES3Type_string.Instance);
			writer.WriteProperty("Ext", instance.Ext, ES3Type_string.Instance);
			// Extend is written with another user serializer rather than one looked up by type.
			// Its property layout is defined by ES3UserType_ExtendData.
			writer.WriteProperty("Extend", instance.Extend, ES3UserType_ExtendData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (ResourceData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ResourceType":
						// ResourceType is stored through the shared enum serializer and comes back
						// as EResourceType because of the type argument.
						instance.ResourceType = reader.Read<EResourceType>(ES3Type_enum.Instance);
						break;
					case "ContentTypeId":
						instance.ContentTypeId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Path":
						instance.Path = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Ext":
						instance.Ext = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Extend":
						// The ExtendData value is read with the same serializer instance used when
						// writing. Both sides must use matching serializers for the nested value
						// to round-trip.
						instance.Extend = reader.Read<ResourceData.ExtendData>(ES3UserType_ExtendData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // Creates the ResourceData, then fills it. Properties missing from the data leave the
            // constructor's values in place.
            var instance = new ResourceData();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_ResourceDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is captured from ES3UserType_ResourceData.Instance at
		/// construction, so that type must be built first.
		/// </summary>
		public ES3UserType_ResourceDataArray() : base(typeof(ResourceData[]), ES3UserType_ResourceData.Instance)
		{
			Instance = this;
		}
	}
}
