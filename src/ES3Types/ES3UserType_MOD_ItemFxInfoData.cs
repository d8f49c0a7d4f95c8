/*
 * Saves and loads MOD.ItemFxInfoData, a set of effect settings, as six named properties: three
 * strings, a flag, a prefab reference through ES3UserType_PrefabResoureReference, and a point
 * enum. WriteObject writes all six. ReadObject<T> assigns each stored name to its member and skips
 * the rest, and the one-argument overload first creates the object.
 */
using System;
using ES3Types;
using UnityEngine;


namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's code stripping from removing this serializer, and the attribute's six
	/// names are the members handled below.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"FxPath","UseFrameEffect","FxRes","EffectName","EffectAnimName","PlayPoint"})]
	public class ES3UserType_MOD_ItemFxInfoData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_ItemFxInfoData() : base(typeof(MOD.ItemFxInfoData))
		{ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.ItemFxInfoData)obj;
			
			// FxPath
			writer.WriteProperty("FxPath", instance.FxPath, ES3Type_string.Instance);
			
			// UseFrameEffect
			writer.WriteProperty("UseFrameEffect", instance.UseFrameEffect, ES3Type_bool.Instance);
			
			// FxRes
			writer.WriteProperty("FxRes", instance.FxRes, ES3UserType_PrefabResoureReference.Instance);
			
			// EffectName
			writer.WriteProperty("EffectName", instance.EffectName, ES3Type_string.Instance);
			
			// EffectAnimName
			writer.WriteProperty("EffectAnimName", instance.EffectAnimName, ES3Type_string.Instance);
			
			// PlayPoint
			writer.WriteProperty("PlayPoint", instance.PlayPoint, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.ItemFxInfoData)obj;
			// FxPath and FxRes are separate properties, and loading sets each only if its own name
			// is present. Data with just FxPath therefore leaves FxRes unchanged.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "FxPath":
						instance.FxPath = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "UseFrameEffect":
						instance.UseFrameEffect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "FxRes":
						instance.FxRes = reader.Read<PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
						break;
					case "EffectName":
						instance.EffectName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "EffectAnimName":
						instance.EffectAnimName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// PlayPoint is read back as ERolePointType through the shared enum serializer;
					// it is the same enum that ItemInfoData.PointType uses.
					case "PlayPoint":
						instance.PlayPoint = reader.Read<ERolePointType>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.ItemFxInfoData();
			ReadObject<T>(reader, instance);
			return instance;
		}

	}


	public class ES3UserType_MOD_ItemFxInfoDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_ItemFxInfoDataArray() : base(typeof(MOD.ItemFxInfoData[]), ES3UserType_MOD_ItemFxInfoData.Instance)
		{
			Instance = this;
		}
	}
}
