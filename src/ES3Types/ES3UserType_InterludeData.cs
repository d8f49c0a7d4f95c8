/*
 * Persists MOD.InterludeData with Easy Save across ten properties: strings, a bool, localization
 * keys, audio data, a string list, a branch-check list and a config list of choose data. Each
 * property is written under a fixed name and restored by the same name in the read switch. Loading
 * builds a new object, then fills it in place. Nested custom values go through other user
 * serializers' static Instance fields, while collections and generic values use serializers found
 * by their exact type.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types {

	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"ModuleKey", "Localization_ModuleName", "IsLock", "StartInterludeInfo", "BGM", "NoProfNameList", "LockCheckList", "Config", "InterludeCoverPath", "EditorSheetKey"})]
	public class ES3UserType_MOD_InterludeData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_InterludeData() : base(typeof(MOD.InterludeData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.InterludeData)obj;
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			// Localization_ModuleName and StartInterludeInfo share one serializer, taken from
			// ES3UserType_LocalizationInterludeKeyData.Instance at write time, so that serializer
			// must already have been constructed.
			writer.WriteProperty("Localization_ModuleName", instance.Localization_ModuleName, ES3UserType_LocalizationInterludeKeyData.Instance);
			writer.WriteProperty("IsLock", instance.IsLock, ES3Type_bool.Instance);
			writer.WriteProperty("StartInterludeInfo", instance.StartInterludeInfo, ES3UserType_LocalizationInterludeKeyData.Instance);
			writer.WriteProperty("BGM", instance.BGM, ES3UserType_AudioClipData.Instance);
			writer.WriteProperty("NoProfNameList", instance.NoProfNameList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			// The list is declared with the interface type InterludeEvent.IInterludeBranchCheck,
			// so the serializer is looked up for that interface list rather than for the concrete
			// check classes held in it.
			writer.WriteProperty("LockCheckList", instance.LockCheckList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<InterludeEvent.IInterludeBranchCheck>)));
			writer.WriteProperty("Config", instance.Config, ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.ConfigListData<MOD.InterludeChooseData>)));
			writer.WriteProperty("InterludeCoverPath", instance.InterludeCoverPath, ES3Type_string.Instance);
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.InterludeData)obj;
			// The order of properties in the data does not matter, because each name maps to one
			// case. For example, data holding only "IsLock" and "BGM" sets those two fields and
			// leaves the other eight as the new object had them.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Localization_ModuleName":
						instance.Localization_ModuleName = reader.Read<LocalizationInterludeKeyData>(ES3UserType_LocalizationInterludeKeyData.Instance);
						break;
					case "IsLock":
						instance.IsLock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "StartInterludeInfo":
						instance.StartInterludeInfo = reader.Read<LocalizationInterludeKeyData>(ES3UserType_LocalizationInterludeKeyData.Instance);
						break;
					case "BGM":
						instance.BGM = reader.Read<AudioClipData>(ES3UserType_AudioClipData.Instance);
						break;
					case "NoProfNameList":
						instance.NoProfNameList = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "LockCheckList":
						instance.LockCheckList = reader.Read<System.Collections.Generic.List<InterludeEvent.IInterludeBranchCheck>>();
						break;
					case "Config":
						instance.Config = reader.Read<MOD.ConfigListData<MOD.InterludeChooseData>>();
						break;
					case "InterludeCoverPath":
						instance.InterludeCoverPath = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "EditorSheetKey":
						instance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.InterludeData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_InterludeDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The array serializer is built from the element serializer's Instance as it stands when
		/// this constructor runs, so the element serializer must exist first.
		/// </summary>
		public ES3UserType_MOD_InterludeDataArray() : base(typeof(MOD.InterludeData[]), ES3UserType_MOD_InterludeData.Instance)
		{
			Instance = this;
		}
	}
}
