/*
 * Serializes BaseStoryData through ES3 as one list property, Opts, holding
 * GamePlayEvent.BaseOption elements. WriteObject writes the list, ReadObject<T>(reader, obj)
 * assigns it when the key is present and skips others, and ReadObject<T>(reader) fills a new
 * BaseStoryData.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
		[ES3PropertiesAttribute(new string[] {"Opts"})]
	public class ES3UserType_BaseStoryData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_BaseStoryData() : base(typeof(BaseStoryData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BaseStoryData)obj;
			
			// The list serializer is looked up from List<GamePlayEvent.BaseOption>, so elements go
			// through whatever serializer ES3 holds for that element type.
			writer.WriteProperty("Opts", instance.Opts, ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
			}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BaseStoryData)obj;
			// Without an Opts key in the data, the list keeps its prior value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Opts":
						instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BaseStoryData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BaseStoryDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes ES3UserType_BaseStoryData.Instance as it is at this moment, so the element
		/// serializer must be built first.
		/// </summary>
		public ES3UserType_BaseStoryDataArray() : base(typeof(BaseStoryData[]), ES3UserType_BaseStoryData.Instance){Instance = this;}
	}
}
