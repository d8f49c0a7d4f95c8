/*
 * Converts a MOD.DefenseData object to and from Easy Save 3 data using four keys: FxPath,
 * PointType, AudioClip and ArmorValue. WriteObject writes them. One ReadObject overload fills an
 * existing instance key by key, and the other builds a fresh instance and passes it to the first.
 * AudioClip goes through the project's AudioClipData serializer.
 */
using UnityEngine;
using System;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("FxPath", "PointType", "AudioClip", "ArmorValue")]
	public class ES3UserType_MOD_DefenseData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DefenseData() : base(typeof(MOD.DefenseData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.DefenseData)obj;
			writer.WriteProperty("FxPath", instance.FxPath, ES3Type_string.Instance);
			writer.WriteProperty("PointType", instance.PointType, ES3Type_enum.Instance);
			writer.WriteProperty("AudioClip", instance.AudioClip, ES3UserType_AudioClipData.Instance);
			writer.WriteProperty("ArmorValue", instance.ArmorValue, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.DefenseData)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "FxPath":
						instance.FxPath= reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "PointType":
						instance.PointType= reader.Read<ERolePointType>(ES3Type_enum.Instance);
						break;
					case "AudioClip":
						instance.AudioClip= reader.Read<AudioClipData>(ES3UserType_AudioClipData.Instance);
						break;
					case "ArmorValue":
						instance.ArmorValue= reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// Unknown keys are skipped so reading continues with the next property.
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// The object is created here with new and then filled, so any key absent from the stored
		/// data leaves the constructor's default in place.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.DefenseData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_DefenseDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DefenseDataArray() : base(typeof(MOD.DefenseData[]), ES3UserType_MOD_DefenseData.Instance)
		{
			Instance = this;
		}
	}
}
