/*
 * Converts MOD.BuffRandomData to and from ES3 data: an int TarRandomValue and a list of
 * BaseBuffOption entries. Reading matches keys by name and ignores unknown ones, and the
 * parameterless read builds a new object before filling it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine.Scripting;
using MOD;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"TarRandomValue", "BuffOpts"})]
	public class ES3UserType_MOD_BuffRandomData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_BuffRandomData() : base(typeof(MOD.BuffRandomData)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.BuffRandomData)obj;
			
			// Written through ES3Type_int and read back as System.Int32 with the same serializer,
			// so the value is restored at the same width.
			writer.WriteProperty("TarRandomValue", instance.TarRandomValue, ES3Type_int.Instance);
			writer.WriteProperty("BuffOpts", instance.BuffOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.BaseBuffOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.BuffRandomData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TarRandomValue":
						instance.TarRandomValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "BuffOpts":
						// The list element type is the same as BuffEventData.Funcs. The reader
						// resolves the List<BaseBuffOption> serializer from the generic argument.
						instance.BuffOpts = reader.Read<System.Collections.Generic.List<MOD.BaseBuffOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Fields with no key in the data keep the defaults set by BuffRandomData's
			// constructor.
			var instance = new MOD.BuffRandomData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_BuffRandomDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BuffRandomDataArray() : base(typeof(MOD.BuffRandomData[]), ES3UserType_MOD_BuffRandomData.Instance)
		{
			Instance = this;
		}
	}
}
