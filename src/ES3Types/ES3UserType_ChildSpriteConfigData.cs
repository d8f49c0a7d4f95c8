/*
 * Easy Save 3 serializer for ChildSpriteConfigData and its arrays. It writes two ints, two floats,
 * two Vector3 values, the Fx string and a Sprite reference, each under its own property name.
 * Reading constructs a fresh object and assigns each recognised property through a switch on the
 * stored name. The array type reuses the element serializer's static Instance.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Index", "OrderInLayer", "Transparency", "LocalRotation", "LocalPostion", "ChildSprite", "Fx", "Duration"})]
	public class ES3UserType_ChildSpriteConfigData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_ChildSpriteConfigData() : base(typeof(global::ChildSpriteConfigData)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::ChildSpriteConfigData)obj;
			
			writer.WriteProperty("Index", instance.Index, ES3Type_int.Instance);
			writer.WriteProperty("OrderInLayer", instance.OrderInLayer, ES3Type_int.Instance);
			writer.WriteProperty("Transparency", instance.Transparency, ES3Type_float.Instance);
			writer.WriteProperty("LocalRotation", instance.LocalRotation, ES3Type_Vector3.Instance);
			// "LocalPostion" matches the field name exactly. The write key and the read case must
			// use the same string, or the value is skipped on load.
			writer.WriteProperty("LocalPostion", instance.LocalPostion, ES3Type_Vector3.Instance);
			// ChildSprite is a Unity object, so it is written by reference instead of having its
			// contents written through a value type.
			writer.WritePropertyByRef("ChildSprite", instance.ChildSprite);
			writer.WriteProperty("Fx", instance.Fx, ES3Type_string.Instance);
			writer.WriteProperty("Duration", instance.Duration, ES3Type_float.Instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::ChildSpriteConfigData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Index":
						instance.Index = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "OrderInLayer":
						instance.OrderInLayer = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Transparency":
						instance.Transparency = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "LocalRotation":
						instance.LocalRotation = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "LocalPostion":
						instance.LocalPostion = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "ChildSprite":
						// The sprite is read back through ES3Type_Sprite.Instance, and the result
						// replaces the field.
						instance.ChildSprite = reader.Read<UnityEngine.Sprite>(ES3Type_Sprite.Instance);
						break;
					case "Fx":
						instance.Fx = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Duration":
						instance.Duration = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// global:: resolves ChildSpriteConfigData in the global namespace, not inside
			// ES3Types.
			var instance = new global::ChildSpriteConfigData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_ChildSpriteConfigDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ChildSpriteConfigDataArray() : base(typeof(global::ChildSpriteConfigData[]), ES3UserType_ChildSpriteConfigData.Instance)
		{
			Instance = this;
		}
	}
}
