/*
 * Converts CustomSpriteConfigData to and from Easy Save 3 data as nine named properties: the
 * effect name, its animation list, speed and size, the sort layer name and order, the default
 * animation, a light-effect flag and an editor sheet key. WriteObject writes every field each
 * time. ReadObject goes through the names present in the data, assigns each matching field and
 * skips unknown ones. The factory overload creates a new config with the parameterless constructor
 * and then runs the filling overload. The array converter reuses this type's static Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"EffectName","AnimationList","AnimSpeed","AnimSize","SortName","SortOrder","DefaultPlayAnim","UseLightEffect","EditorSheetKey"})]
	public class ES3UserType_CustomSpriteConfigData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_CustomSpriteConfigData() : base(typeof(global::CustomSpriteConfigData)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::CustomSpriteConfigData)obj;
			
			writer.WriteProperty("EffectName", instance.EffectName, ES3Type_string.Instance);
			// The list converter is fetched from ES3TypeMgr on each write, while the read below
			// resolves it from the generic argument, so both places must keep naming
			// List<EffectSpriteConfigData>.
			writer.WriteProperty("AnimationList", instance.AnimationList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::EffectSpriteConfigData>)));
			writer.WriteProperty("AnimSpeed", instance.AnimSpeed, ES3Type_float.Instance);
			// AnimSize uses the built-in Vector2 converter, so both its x and y components
			// round-trip.
			writer.WriteProperty("AnimSize", instance.AnimSize, ES3Type_Vector2.Instance);
			writer.WriteProperty("SortName", instance.SortName, ES3Type_string.Instance);
			writer.WriteProperty("SortOrder", instance.SortOrder, ES3Type_int.Instance);
			writer.WriteProperty("DefaultPlayAnim", instance.DefaultPlayAnim, ES3Type_string.Instance);
			writer.WriteProperty("UseLightEffect", instance.UseLightEffect, ES3Type_bool.Instance);
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::CustomSpriteConfigData)obj;
			// Because each name is handled on its own, data written with the fields in another
			// order, or with only some of them, still loads.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "EffectName":
						instance.EffectName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "AnimationList":
						instance.AnimationList = reader.Read<System.Collections.Generic.List<global::EffectSpriteConfigData>>();
						break;
					case "AnimSpeed":
						instance.AnimSpeed = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "AnimSize":
						instance.AnimSize = reader.Read<UnityEngine.Vector2>(ES3Type_Vector2.Instance);
						break;
					case "SortName":
						instance.SortName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SortOrder":
						instance.SortOrder = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "DefaultPlayAnim":
						instance.DefaultPlayAnim = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "UseLightEffect":
						instance.UseLightEffect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "EditorSheetKey":
						instance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// For example, data holding only EffectName and SortOrder gives a config with those two
		// set and the other seven at their constructor values.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::CustomSpriteConfigData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_CustomSpriteConfigDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Must be built after the element converter, whose Instance it reads at construction.
		/// </summary>
		public ES3UserType_CustomSpriteConfigDataArray() : base(typeof(global::CustomSpriteConfigData[]), ES3UserType_CustomSpriteConfigData.Instance)
		{
			Instance = this;
		}
	}
}
