/*
 * Saves and loads GamePlayTag.ItemTagConfig.UseItemActionData, a nested type, with Easy Save 3. It
 * writes two flags and three lists, and reads them back by property name. Names it does not know
 * are skipped, and fields absent from the data keep their previous values. The array class
 * captures this type's Instance when it is built, so the element type must be constructed first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"IsRemoveItem", "IsUnion", "Items", "ItemAttrs", "Opts"})]
	public class ES3UserType_GamePlayTag_UseItemActionData : ES3ObjectType
	{
		// Set by the constructor and null until then. The array type below reads it.
		public static ES3Type Instance;

		public ES3UserType_GamePlayTag_UseItemActionData() : base(typeof(GamePlayTag.ItemTagConfig.UseItemActionData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayTag.ItemTagConfig.UseItemActionData)obj;
			
			writer.WriteProperty("IsRemoveItem", instance.IsRemoveItem, ES3Type_bool.Instance);
			writer.WriteProperty("IsUnion", instance.IsUnion, ES3Type_bool.Instance);
			// Items and ItemAttrs are written as whole lists. Their serializers are resolved from
			// the closed generic types List<int> and List<EDamageAttr>.
			writer.WriteProperty("Items", instance.Items, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<System.Int32>)));
			writer.WriteProperty("ItemAttrs", instance.ItemAttrs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<EDamageAttr>)));
			writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayTag.ItemTagConfig.UseItemActionData)obj;
			// Matching is by name, so properties may arrive in any order. For example, data
			// containing only IsUnion sets that flag and leaves Items, ItemAttrs and Opts as they
			// were.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsRemoveItem":
						instance.IsRemoveItem = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsUnion":
						instance.IsUnion = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Items":
						instance.Items = reader.Read<List<System.Int32>>();
						break;
					case "ItemAttrs":
						instance.ItemAttrs = reader.Read<List<EDamageAttr>>();
						break;
					case "Opts":
						instance.Opts = reader.Read<List<GamePlayEvent.BaseOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates a default instance and fills it through the in-place overload. Missing
		// properties therefore fall back to the constructor's values.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayTag.ItemTagConfig.UseItemActionData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayTag_UseItemActionDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element serializer from ES3UserType_GamePlayTag_UseItemActionData.Instance,
		/// which must already be set.
		/// </summary>
		public ES3UserType_GamePlayTag_UseItemActionDataArray() : base(typeof(GamePlayTag.ItemTagConfig.UseItemActionData[]), ES3UserType_GamePlayTag_UseItemActionData.Instance)
		{
			Instance = this;
		}
	}
}
