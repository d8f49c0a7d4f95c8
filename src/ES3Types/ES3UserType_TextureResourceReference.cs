/*
 * Saves and loads TextureResourceReference for Easy Save 3 as a ReferenceType enum and a Key
 * string. The property list also names _cacheObj, but only the first two are written or read. A
 * loaded reference therefore holds its enum and key, and every other field keeps the value the
 * object already had.
 */
using UnityEngine;
using System;
using ES3Types;
using Sirenix.OdinInspector;
using UnityEngine.Scripting;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"ReferenceType", "Key", "_cacheObj"})]
	public class ES3UserType_TextureResourceReference : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_TextureResourceReference() : base(typeof(global::TextureResourceReference)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::TextureResourceReference)obj;

			// ReferenceType goes through the general enum serializer and is read back as
			// ETextureReferenceType.
			writer.WriteProperty("ReferenceType", instance.ReferenceType, ES3Type_enum.Instance);
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::TextureResourceReference)obj;
			// A stored _cacheObj entry, if one is present, has no case here and goes to the skip
			// branch.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ReferenceType":
						instance.ReferenceType = reader.Read<global::ETextureReferenceType>(ES3Type_enum.Instance);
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
			// For a new instance, fields other than ReferenceType and Key keep the constructor's
			// values.
			var instance = new global::TextureResourceReference();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_TextureResourceReferenceArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element serializer's Instance at construction, so TextureResourceReference's
		/// serializer must be constructed first.
		/// </summary>
		public ES3UserType_TextureResourceReferenceArray() : base(typeof(global::TextureResourceReference[]), ES3UserType_TextureResourceReference.Instance)
		{
			Instance = this;
		}
	}
}
