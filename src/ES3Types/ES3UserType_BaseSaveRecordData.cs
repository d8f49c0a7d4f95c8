/*
 * Stores and restores BaseSaveRecordData through ES3 as eleven keyed properties. These mix a
 * nested LocationRecordData serializer, an enum, two floats, several lists and two dictionaries.
 * WriteObject emits each field under its key. ReadObject<T>(reader, obj) reads keys in stored
 * order, assigns the ones it knows and skips the others, and ReadObject<T>(reader) builds a new
 * BaseSaveRecordData and fills it. The array serializer at the bottom shares the element
 * serializer through the static Instance field.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
		[ES3PropertiesAttribute(new string[] {"Loaction", "FxRecords", "SeekerLayer", "UnitNodeActiveDict", "SceneItemActive", "CacheActionTime", "CacheCheckDisTime", "IsTriggerEvents", "Records", "DynamicDataMap", "ScenarioRecords"})]
	public class ES3UserType_BaseSaveRecordData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_BaseSaveRecordData() : base(typeof(BaseSaveRecordData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BaseSaveRecordData)obj;
			
			// The key Loaction must stay spelled exactly as the case label below, or saved
			// location data is skipped on load.
			writer.WriteProperty("Loaction", instance.Loaction, ES3UserType_LocationRecordData.Instance);
			
			writer.WriteProperty("FxRecords", instance.FxRecords, ES3TypeMgr.GetES3Type(typeof(List<FXRecordData>)));
			
			// Written through the generic enum serializer. The read side supplies ESeekerType as
			// the target type, so a change to the field's enum type must be mirrored there.
			writer.WriteProperty("SeekerLayer", instance.SeekerLayer, ES3Type_enum.Instance);
			
			// The dictionary serializer is resolved per call from its closed generic type, here
			// int keys mapping to bool values.
			writer.WriteProperty("UnitNodeActiveDict", instance.UnitNodeActiveDict, ES3TypeMgr.GetES3Type(typeof(Dictionary<System.Int32, System.Boolean>)));
			
			writer.WriteProperty("SceneItemActive", instance.SceneItemActive, ES3TypeMgr.GetES3Type(typeof(List<SceneItemRecordData>)));
			
			writer.WriteProperty("CacheActionTime", instance.CacheActionTime, ES3Type_float.Instance);
			
			writer.WriteProperty("CacheCheckDisTime", instance.CacheCheckDisTime, ES3Type_float.Instance);
			
			writer.WriteProperty("IsTriggerEvents", instance.IsTriggerEvents, ES3TypeMgr.GetES3Type(typeof(List<System.String>)));
			
			writer.WriteProperty("Records", instance.Records, ES3TypeMgr.GetES3Type(typeof(List<MapRecordValue>)));
			
			writer.WriteProperty("DynamicDataMap", instance.DynamicDataMap, ES3TypeMgr.GetES3Type(typeof(Dictionary<System.String, System.String>)));
			
			writer.WriteProperty("ScenarioRecords", instance.ScenarioRecords, ES3TypeMgr.GetES3Type(typeof(List<MOD.ScenarioConfig.ScenarioRecord>)));
			}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BaseSaveRecordData)obj;
			// Data lacking a key such as DynamicDataMap leaves that field untouched, while an
			// unrecognised key reaches the default branch and is skipped, so partial or extended
			// data still loads.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Loaction":
						instance.Loaction = reader.Read<LocationRecordData>(ES3UserType_LocationRecordData.Instance);
						break;
					
					case "FxRecords":
						instance.FxRecords = reader.Read<System.Collections.Generic.List<FXRecordData>>();
						break;
					
					case "SeekerLayer":
						instance.SeekerLayer = reader.Read<ESeekerType>(ES3Type_enum.Instance);
						break;
					
					case "UnitNodeActiveDict":
						instance.UnitNodeActiveDict = reader.Read<System.Collections.Generic.Dictionary<System.Int32, System.Boolean>>();
						break;
					
					case "SceneItemActive":
						instance.SceneItemActive = reader.Read<System.Collections.Generic.List<SceneItemRecordData>>();
						break;
					
					case "CacheActionTime":
						instance.CacheActionTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					
					case "CacheCheckDisTime":
						instance.CacheCheckDisTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					
					case "IsTriggerEvents":
						instance.IsTriggerEvents = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					
					case "Records":
						instance.Records = reader.Read<System.Collections.Generic.List<MapRecordValue>>();
						break;
					
					case "DynamicDataMap":
						instance.DynamicDataMap = reader.Read<System.Collections.Generic.Dictionary<System.String, System.String>>();
						break;
					
					case "ScenarioRecords":
						// The nested type named here must match the list type in WriteObject,
						// since both sides derive the list serializer from it.
						instance.ScenarioRecords = reader.Read<System.Collections.Generic.List<MOD.ScenarioConfig.ScenarioRecord>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Fields absent from the data stay at BaseSaveRecordData's constructor defaults.
			var instance = new BaseSaveRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BaseSaveRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Copies ES3UserType_BaseSaveRecordData.Instance at construction, so that serializer must
		/// be built before this one.
		/// </summary>
		public ES3UserType_BaseSaveRecordDataArray() : base(typeof(BaseSaveRecordData[]), ES3UserType_BaseSaveRecordData.Instance){Instance = this;}
	}
}
