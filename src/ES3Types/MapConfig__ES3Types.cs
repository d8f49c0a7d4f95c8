/*
 * Stores MapConfig through Easy Save 3 as two key strings, a localized name, a background root
 * position and scale, an image path and a texture resource reference. Nested values go to their
 * own user-type serializers, whose static Instance fields have to be set before this type writes
 * or reads. Plain values use the built-in string and Vector3 serializers.
 */
using UnityEngine;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"ModuleKey", "MapKey", "MapName", "BgRootLocalPos", "BgRootLocalScale", "BgImgPath", "MapBgRes"})]
	public class ES3UserType_MapConfig : ES3ObjectType
	{
		public static ES3Type Instance = null;
		public ES3UserType_MapConfig() : base(typeof(global::MapConfig))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MapConfig)obj;
			
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			writer.WriteProperty("MapKey", instance.MapKey, ES3Type_string.Instance);
			// MapName is a LocalizationKeyData, so its inner layout is whatever
			// ES3UserType_LocalizationKeyData writes.
			writer.WriteProperty("MapName", instance.MapName, ES3UserType_LocalizationKeyData.Instance);
			// Position and scale are stored as separate Vector3 properties, so data holding only
			// one of them keeps the constructor value for the other.
			writer.WriteProperty("BgRootLocalPos", instance.BgRootLocalPos, ES3Type_Vector3.Instance);
			writer.WriteProperty("BgRootLocalScale", instance.BgRootLocalScale, ES3Type_Vector3.Instance);
			writer.WriteProperty("BgImgPath", instance.BgImgPath, ES3Type_string.Instance);
			// MapBgRes is stored through the texture resource reference serializer next to
			// BgImgPath. Both are saved, and this code does not choose between them.
			writer.WriteProperty("MapBgRes", instance.MapBgRes, ES3UserType_TextureResourceReference.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MapConfig)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "MapKey":
						instance.MapKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "MapName":
						instance.MapName = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "BgRootLocalPos":
						instance.BgRootLocalPos = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "BgRootLocalScale":
						instance.BgRootLocalScale = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "BgImgPath":
						instance.BgImgPath = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "MapBgRes":
						instance.MapBgRes = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					default:
						// A stored name that no case matches is skipped, so loading continues with
						// the remaining MapConfig properties.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new MapConfig is built for each read, and the filling overload then copies stored
			// properties into it one by one.
			var instance = new global::MapConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MapConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MapConfigArray() : base(typeof(global::MapConfig[]), ES3UserType_MapConfig.Instance)
		{
			Instance = this;
		}
	}
}
