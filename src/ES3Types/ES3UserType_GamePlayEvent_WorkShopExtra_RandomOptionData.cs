/*
 * Saves and loads GamePlayEvent.WorkShopExtra.RandomOptionData entries for Easy Save 3. Each entry
 * is an integer TarRandomValue and a list of BaseOption objects. Unlike the option serializers in
 * this set, it has no _baseKey property. The list's serializer is taken from ES3TypeMgr when
 * writing and resolved by the reader from the generic type when reading. The array type wraps this
 * serializer through its static Instance.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TarRandomValue", "Opts")]
	public class ES3UserType_GamePlayEvent_WorkShopExtra_RandomOptionData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_WorkShopExtra_RandomOptionData() : base(typeof(GamePlayEvent.WorkShopExtra.RandomOptionData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.WorkShopExtra.RandomOptionData)obj;
			
			// TarRandomValue is stored as a plain Int32, and nothing here checks its range.
			writer.WriteProperty("TarRandomValue", instance.TarRandomValue, ES3Type_int.Instance);
			// ES3TypeMgr supplies the serializer for List<BaseOption>, the same list type that
			// TriggerEvent's ConfigFuncs uses.
			writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.WorkShopExtra.RandomOptionData)obj;
			// Only TarRandomValue and Opts are recognised. Any other stored name is consumed by
			// Skip.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TarRandomValue":
						instance.TarRandomValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Opts":
						// The loaded list replaces Opts as a whole. If the data has no Opts
						// property, the constructor's value remains.
						instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Allocates a default entry and fills it through the overload above.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.WorkShopExtra.RandomOptionData();
			this.ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_WorkShopExtra_RandomOptionDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element serializer's Instance at this moment, so that serializer must be
		/// constructed before this array type.
		/// </summary>
		public ES3UserType_GamePlayEvent_WorkShopExtra_RandomOptionDataArray() : base(typeof(GamePlayEvent.WorkShopExtra.RandomOptionData[]), ES3UserType_GamePlayEvent_WorkShopExtra_RandomOptionData.Instance)
		{
			Instance = this;
		}
	}
}
