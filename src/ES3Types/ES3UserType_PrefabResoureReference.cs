/*
 * Saves and loads PrefabResoureReference objects with Easy Save as a ReferenceType enum and a
 * string Key, and adds an array handler for them. WriteObject writes those two members. ReadObject
 * matches stored names back to them, and the one-argument overload creates the instance first.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	/// <summary>
	/// _cacheObj is listed but is neither written nor read here, so a loaded object keeps _cacheObj
	/// at its constructor value.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"ReferenceType", "Key", "_cacheObj"})]
	public class ES3UserType_PrefabResoureReference : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_PrefabResoureReference() : base(typeof(PrefabResoureReference))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (PrefabResoureReference)obj;
			// ReferenceType is written through the generic enum handler, and the read side pairs
			// it with the EPrefabReferenceType generic argument.
			writer.WriteProperty("ReferenceType", instance.ReferenceType, ES3Type_enum.Instance);
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (PrefabResoureReference)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "ReferenceType":
						// Reading with EPrefabReferenceType rebuilds the same enum type that was
						// written.
						instance.ReferenceType = reader.Read<EPrefabReferenceType>(ES3Type_enum.Instance);
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new PrefabResoureReference();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_PrefabResoureReferenceArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_PrefabResoureReferenceArray() : base(typeof(PrefabResoureReference[]), ES3UserType_PrefabResoureReference.Instance)
		{
			Instance = this;
		}
	}
}
