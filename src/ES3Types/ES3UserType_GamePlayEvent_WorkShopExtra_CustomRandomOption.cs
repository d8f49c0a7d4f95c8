/*
 * Saves and loads GamePlayEvent.WorkShopExtra.CustomRandomOption objects for Easy Save 3. The data
 * is a list of RandomOptionData entries plus a _baseKey string. The list's elements are
 * RandomOptionData, the type that the RandomOptionData serializer in this set reads and writes.
 * When writing, the list serializer comes from ES3TypeMgr, and when reading the reader resolves it
 * from the generic type. The array type wraps this serializer through its static Instance, which
 * must already be set.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("AllDatas", "_baseKey")]
	public class ES3UserType_GamePlayEvent_WorkShopExtra_CustomRandomOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_WorkShopExtra_CustomRandomOption() : base(typeof(GamePlayEvent.WorkShopExtra.CustomRandomOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.WorkShopExtra.CustomRandomOption)obj;
			
			// The list serializer is looked up by the exact type List<RandomOptionData>. Each
			// entry in turn holds its own TarRandomValue and list of options.
			writer.WriteProperty("AllDatas", instance.AllDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.WorkShopExtra.RandomOptionData>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.WorkShopExtra.CustomRandomOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "AllDatas":
						// The loaded list replaces AllDatas outright. If the data has no AllDatas
						// property, the constructor's value stays.
						instance.AllDatas = reader.Read<System.Collections.Generic.List<GamePlayEvent.WorkShopExtra.RandomOptionData>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skip moves past any name without a case, so the loop goes on with the next
					// stored property.
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Builds a default object first, so fields missing from the data keep their initial
		/// values.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.WorkShopExtra.CustomRandomOption();
			this.ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_WorkShopExtra_CustomRandomOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element serializer's Instance now, which is null if CustomRandomOption's
		/// serializer has not been constructed yet.
		/// </summary>
		public ES3UserType_GamePlayEvent_WorkShopExtra_CustomRandomOptionArray() : base(typeof(GamePlayEvent.WorkShopExtra.CustomRandomOption[]), ES3UserType_GamePlayEvent_WorkShopExtra_CustomRandomOption.Instance)
		{
			Instance = this;
		}
	}
}
