/*
 * Saves and loads MOD.ItemConfigInfoData through four named properties: a trigger flag, a trigger
 * enum, a list of item checks and a list of MOD.ItemBaseOption. The flag and enum use the built-in
 * bool and enum serializers. Both lists get their serializers from the type manager when writing
 * and let the reader resolve them when reading. Loading goes by property name and ignores unknown
 * names.
 */
using System;
using ES3Types;
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"DisableTrigger","TriggerType","ItemCheckList","BaseOptions"})]
	public class ES3UserType_MOD_ItemConfigInfoData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_ItemConfigInfoData() : base(typeof(MOD.ItemConfigInfoData))
		{ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.ItemConfigInfoData)obj;
			
			// DisableTrigger
			writer.WriteProperty("DisableTrigger", instance.DisableTrigger, ES3Type_bool.Instance);
			
			// TriggerType
			writer.WriteProperty("TriggerType", instance.TriggerType, ES3Type_enum.Instance);
			
		
			// ItemCheckList
			writer.WriteProperty("ItemCheckList", instance.ItemCheckList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ItemEvent.BaseItemCheck>)));
			
		
			// BaseOptions
			writer.WriteProperty("BaseOptions", instance.BaseOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ItemBaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.ItemConfigInfoData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "DisableTrigger":
						instance.DisableTrigger = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TriggerType":
						// One enum serializer is shared by all enums, so the generic argument
						// MOD.EUseTriggerType is what tells the reader which enum to produce.
						instance.TriggerType = reader.Read<MOD.EUseTriggerType>(ES3Type_enum.Instance);
						break;
					case "ItemCheckList":
						instance.ItemCheckList = reader.Read<System.Collections.Generic.List<ItemEvent.BaseItemCheck>>();
						break;
					case "BaseOptions":
						instance.BaseOptions = reader.Read<System.Collections.Generic.List<MOD.ItemBaseOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Builds the object with its parameterless constructor and then fills it in place, so
		// members absent from the data keep that constructor's values.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.ItemConfigInfoData();
			ReadObject<T>(reader, instance);
			return instance;
		}

	}


	public class ES3UserType_MOD_ItemConfigInfoDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The array serializer is built from ES3UserType_MOD_ItemConfigInfoData.Instance, which is
		/// null until that element serializer's constructor has run.
		/// </summary>
		public ES3UserType_MOD_ItemConfigInfoDataArray() : base(typeof(MOD.ItemConfigInfoData[]), ES3UserType_MOD_ItemConfigInfoData.Instance)
		{
			Instance = this;
		}
	}
}
