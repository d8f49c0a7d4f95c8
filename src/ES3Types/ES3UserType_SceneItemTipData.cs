/*
 * An Easy Save 3 type for SceneItemTipData, which stores a path string, a bound Transform and a
 * Vector3 offset. Path and Offset are written as values. Bind is written by reference, not as the
 * Transform's contents. The parameterless ReadObject creates a new instance and fills it through
 * the populating overload.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Path", "Bind", "Offset")]
	public class ES3UserType_SceneItemTipData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SceneItemTipData() : base(typeof(global::SceneItemTipData)){Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (global::SceneItemTipData)obj;
            
			writer.WriteProperty("Path", instance.Path, ES3Type_string.Instance);
			// Bind goes through WritePropertyByRef with no serializer argument, unlike the other
			// two properties. It is read back with the Transform serializer.
			writer.WritePropertyByRef("Bind", instance.Bind);
			writer.WriteProperty("Offset", instance.Offset, ES3Type_Vector3.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (global::SceneItemTipData)obj;
            
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Path":
						instance.Path = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Bind":
						instance.Bind = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
						break;
					case "Offset":
						instance.Offset = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Fields absent from the stored data, Bind included, stay at the defaults set by the
			// parameterless constructor.
			var instance = new global::SceneItemTipData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_SceneItemTipDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_SceneItemTipDataArray() : base(typeof(global::SceneItemTipData[]), ES3UserType_SceneItemTipData.Instance)
		{
			Instance = this;
		}
	}
}
