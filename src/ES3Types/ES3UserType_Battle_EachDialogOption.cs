/*
 * Converts MOD.Battle_EachDialogOption to and from ES3 data with two keys: Data, a nested
 * DialogData written through its own serializer, and SourceKey, a string. Loading matches keys by
 * name and skips any others. The array serializer depends on the element serializer being
 * constructed first.
 */
using UnityEngine;
using System;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine.Scripting;
using GamePlayEvent;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Data", "SourceKey"})]
	public class ES3UserType_MOD_Battle_EachDialogOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Battle_EachDialogOption() : base(typeof(MOD.Battle_EachDialogOption)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Battle_EachDialogOption)obj;
			
			// Data is written by ES3UserType_MOD_DialogData, so that type's key set decides how
			// this nested object is stored.
			writer.WriteProperty("Data", instance.Data, ES3UserType_MOD_DialogData.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Battle_EachDialogOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Data":
						instance.Data = reader.Read<MOD.DialogData>(ES3UserType_MOD_DialogData.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new option starts with its constructor defaults, and Data or SourceKey keep those
			// defaults if their keys are absent from the data.
			var instance = new MOD.Battle_EachDialogOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Battle_EachDialogOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Battle_EachDialogOptionArray() : base(typeof(MOD.Battle_EachDialogOption[]), ES3UserType_MOD_Battle_EachDialogOption.Instance)
		{
			Instance = this;
		}
	}
}
