/*
 * Teaches Easy Save 3 how to save and load a ModuleEndingData object one named property at a time,
 * and how to save arrays of it. WriteObject writes sixteen keyed values. ReadObject walks whatever
 * keys the stored data holds and assigns the matching field, so the key strings in the attribute,
 * the writer and the reader must stay identical. The object serializer's constructor publishes
 * itself through the static Instance field. The array serializer's constructor then passes that
 * Instance to its base as the element serializer, so the object serializer has to be constructed
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ES3Types;
using Game;
using MOD;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	/// <summary>
	/// Preserve stops Unity's managed code stripping from removing this serializer. The properties
	/// attribute lists the same sixteen keys, in the same order, that WriteObject writes.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ModuleKey", "EndingKey", "Name", "NameKeyData", "DesList", "DesKeyDataList", "MythologiyList", "TraitList", "GreatOldOnesList", "GetMagicList", "Coin", "IsReal", "ItemPoint", "ClueList", "HighLightList", "SpacePoint")]
	public class ES3UserType_ModuleEndingData : ES3ObjectType
	{
		/// <summary>
		/// Set by the constructor to the most recently created serializer and left null until then.
		/// Other serializers reach this one through it, as the array type below does.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_ModuleEndingData() : base(typeof(ModuleEndingData))
		{
			Instance = this;
			// Sets the priority field inherited from the ES3 base type for this serializer of
			// ModuleEndingData.
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// A wrong object type throws InvalidCastException here. A null obj passes the cast and
			// then throws NullReferenceException on the first field access.
			var instance = (ModuleEndingData) obj;

			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			writer.WriteProperty("EndingKey", instance.EndingKey, ES3Type_string.Instance);
			writer.WriteProperty("Name", instance.Name, ES3Type_string.Instance);
			writer.WriteProperty("NameKeyData", instance.NameKeyData, ES3UserType_LocalizationKeyData.Instance);
			// The serializer for each list field is looked up from ES3TypeMgr by runtime type on
			// every write, not cached in a static Instance.
			writer.WriteProperty("DesList", instance.DesList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<string>)));
			writer.WriteProperty("DesKeyDataList", instance.DesKeyDataList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<LocalizationKeyData>)));
			writer.WriteProperty("MythologiyList", instance.MythologiyList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<int>)));
			writer.WriteProperty("TraitList", instance.TraitList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<int>)));
			writer.WriteProperty("GreatOldOnesList", instance.GreatOldOnesList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<int>)));
			writer.WriteProperty("GetMagicList", instance.GetMagicList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<int>)));
			// Coin, ItemPoint and SpacePoint are plain ints and IsReal is a bool, each written
			// with ES3's built-in primitive serializer.
			writer.WriteProperty("Coin", instance.Coin, ES3Type_int.Instance);
			writer.WriteProperty("IsReal", instance.IsReal, ES3Type_bool.Instance);
			writer.WriteProperty("ItemPoint", instance.ItemPoint, ES3Type_int.Instance);
			writer.WriteProperty("ClueList", instance.ClueList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GetClueRecord>)));
			writer.WriteProperty("HighLightList", instance.HighLightList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<int>)));
			writer.WriteProperty("SpacePoint", instance.SpacePoint, ES3Type_int.Instance);
		}

		/// <summary>
		/// Fills an existing object and assigns only the keys present in the data. For example,
		/// data holding only ModuleKey and Coin sets those two fields and leaves the other fourteen
		/// as obj already had them.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ModuleEndingData) obj;
			// Keys are handled in the order they were stored, not in case order, and each case
			// consumes exactly one value with its Read.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "EndingKey":
						instance.EndingKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Name":
						instance.Name = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "NameKeyData":
						instance.NameKeyData = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "DesList":
						// Lists are read by generic type alone, so ES3 resolves their serializer
						// from the type argument.
						instance.DesList = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "DesKeyDataList":
						instance.DesKeyDataList = reader.Read<System.Collections.Generic.List<LocalizationKeyData>>();
						break;
					case "MythologiyList":
						instance.MythologiyList = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "TraitList":
						instance.TraitList = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "GreatOldOnesList":
						instance.GreatOldOnesList = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "GetMagicList":
						instance.GetMagicList = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "Coin":
						instance.Coin = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsReal":
						instance.IsReal = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ItemPoint":
						instance.ItemPoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ClueList":
						instance.ClueList = reader.Read<System.Collections.Generic.List<GetClueRecord>>();
						break;
					case "HighLightList":
						instance.HighLightList = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "SpacePoint":
						instance.SpacePoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// An unknown key, such as one renamed after the data was written, has its
					// value skipped so the reader lands on the next property. The renamed field
					// then keeps its previous value.
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Builds a new ModuleEndingData with its parameterless constructor and fills it through
		/// the overload above. Keys absent from the data therefore leave the constructor's defaults
		/// in place.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ModuleEndingData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Serializer for ModuleEndingData[] that hands each element to
	/// ES3UserType_ModuleEndingData.Instance. That field is read once, when this constructor runs,
	/// so a null value at that moment is what the base receives.
	/// </summary>
	public class ES3UserType_ModuleEndingDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ModuleEndingDataArray() : base(typeof(ModuleEndingData[]), ES3UserType_ModuleEndingData.Instance)
		{
			Instance = this;
		}
	}
}
