/*
 * Persists LocationRecordData with Easy Save 3: a parent path, a position vector, two flags, three
 * further strings and a direction enum, each under its own name. Reading walks the stored names
 * and assigns matching fields on an instance, so saved data with fewer properties still loads and
 * leaves the rest at their defaults. The array type only works once the element type has set its
 * static Instance.
 */
using UnityEngine;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"ParentPath", "Pos", "IsActive", "IsHide", "PerformanceKey", "RoomKey", "Dir", "SpriteAnim"})]
	public class ES3UserType_LocationRecordData : ES3ObjectType
	{
		public static ES3Type Instance = null;
		public ES3UserType_LocationRecordData() : base(typeof(global::LocationRecordData))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::LocationRecordData)obj;
			
			writer.WriteProperty("ParentPath", instance.ParentPath, ES3Type_string.Instance);
			// Pos uses the Vector3 serializer, so all three components are stored together under
			// one property name.
			writer.WriteProperty("Pos", instance.Pos, ES3Type_Vector3.Instance);
			writer.WriteProperty("IsActive", instance.IsActive, ES3Type_bool.Instance);
			writer.WriteProperty("IsHide", instance.IsHide, ES3Type_bool.Instance);
			writer.WriteProperty("PerformanceKey", instance.PerformanceKey, ES3Type_string.Instance);
			writer.WriteProperty("RoomKey", instance.RoomKey, ES3Type_string.Instance);
			// Dir is an ERoleDir written through the generic enum serializer; the read passes the
			// same serializer with ERoleDir as the target type.
			writer.WriteProperty("Dir", instance.Dir, ES3Type_enum.Instance);
			writer.WriteProperty("SpriteAnim", instance.SpriteAnim, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LocationRecordData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ParentPath":
						instance.ParentPath = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Pos":
						instance.Pos = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "IsActive":
						instance.IsActive = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsHide":
						instance.IsHide = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "PerformanceKey":
						instance.PerformanceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RoomKey":
						instance.RoomKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Dir":
						instance.Dir = reader.Read<global::ERoleDir>(ES3Type_enum.Instance);
						break;
					case "SpriteAnim":
						instance.SpriteAnim = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unknown names, for example a property this type no longer declares, are
						// skipped rather than stopping the load.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The instance is created before any property is read so the filling overload can
			// assign into it; values set by the constructor survive for properties the data does
			// not contain.
			var instance = new global::LocationRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_LocationRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_LocationRecordDataArray() : base(typeof(global::LocationRecordData[]), ES3UserType_LocationRecordData.Instance)
		{
			Instance = this;
		}
	}
}
