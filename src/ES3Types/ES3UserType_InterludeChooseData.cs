/*
 * Serializes MOD.InterludeChooseData for Easy Save as a string key and two lists, written under
 * fixed names and restored by matching those names on load. On write, each list's serializer is
 * looked up from the type manager by its full generic list type. On read, the reader is left to
 * resolve the list type itself. An array serializer reuses the element serializer captured when it
 * is built.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types {

	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"ChooseKey", "Segments", "InterludeOptions"})]
	public class ES3UserType_MOD_InterludeChooseData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_InterludeChooseData() : base(typeof(MOD.InterludeChooseData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.InterludeChooseData)obj;
			writer.WriteProperty("ChooseKey", instance.ChooseKey, ES3Type_string.Instance);
			writer.WriteProperty("Segments", instance.Segments, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.InterludeSegmentData>)));
			writer.WriteProperty("InterludeOptions", instance.InterludeOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.InterludeOptionData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.InterludeChooseData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ChooseKey":
						instance.ChooseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Segments":
						// No serializer is passed here, so the reader resolves one from the
						// generic argument. The property name must stay equal to the one written
						// above and in the attribute list, or the stored list falls to the default
						// case and is skipped.
						instance.Segments = reader.Read<System.Collections.Generic.List<MOD.InterludeSegmentData>>();
						break;
					case "InterludeOptions":
						instance.InterludeOptions = reader.Read<System.Collections.Generic.List<MOD.InterludeOptionData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.InterludeChooseData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_InterludeChooseDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_MOD_InterludeChooseData.Instance is read when this constructor runs, so the
		/// element serializer has to be constructed first; otherwise null is passed to the base.
		/// </summary>
		public ES3UserType_MOD_InterludeChooseDataArray() : base(typeof(MOD.InterludeChooseData[]), ES3UserType_MOD_InterludeChooseData.Instance)
		{
			Instance = this;
		}
	}
}
