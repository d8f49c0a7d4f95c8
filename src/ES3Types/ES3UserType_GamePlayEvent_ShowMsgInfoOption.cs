/*
 * Saves and loads GamePlayEvent.ShowMsgInfoOption through Easy Save 3. WriteObject stores three
 * localization keys, the two BaseOption lists and _baseKey. ReadObject accepts those six keys plus
 * ConfirmOpts and CancelOpts, which WriteObject does not write. So a save and load round trip
 * restores only the six written fields. Loading creates a new instance and fills it key by key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;
using UnityEngine.SceneManagement;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using DG.Tweening;

namespace ES3Types
{
	/// <summary>
	/// The attribute lists eight names, two more than WriteObject stores.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("LocalizationKey_ShowDes", "LocalizationKey_CancelDes", "LocalizationKey_ConfirmDes", "ConfigConfirmOpts", "ConfigCancelOpts", "_baseKey", "ConfirmOpts", "CancelOpts")]
	public class ES3UserType_GamePlayEvent_ShowMsgInfoOption : ES3ObjectType
	{
		/// <summary>
		/// Stays null until the constructor runs; the array type reads it when it is built.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_ShowMsgInfoOption() : base(typeof(global::GamePlayEvent.ShowMsgInfoOption)){ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GamePlayEvent.ShowMsgInfoOption)obj;
			
			// The three description keys share one LocalizationKeyData serializer and differ only
			// by key name.
			writer.WriteProperty("LocalizationKey_ShowDes", instance.LocalizationKey_ShowDes, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("LocalizationKey_CancelDes", instance.LocalizationKey_CancelDes, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("LocalizationKey_ConfirmDes", instance.LocalizationKey_ConfirmDes, ES3UserType_LocalizationKeyData.Instance);
			// The confirm and cancel lists are both List of BaseOption and take their serializer
			// from ES3TypeMgr by that list type.
			writer.WriteProperty("ConfigConfirmOpts", instance.ConfigConfirmOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<global::GamePlayEvent.BaseOption>)));
			writer.WriteProperty("ConfigCancelOpts", instance.ConfigCancelOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<global::GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GamePlayEvent.ShowMsgInfoOption)obj;
			
			// Assignment follows the order of keys in the data. A missing key leaves its field at
			// its constructor value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "LocalizationKey_ShowDes":
						instance.LocalizationKey_ShowDes = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "LocalizationKey_CancelDes":
						instance.LocalizationKey_CancelDes = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "LocalizationKey_ConfirmDes":
						instance.LocalizationKey_ConfirmDes = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "ConfigConfirmOpts":
						// No serializer is passed, so the reader works it out from the List of
						// BaseOption type argument.
						instance.ConfigConfirmOpts = reader.Read<System.Collections.Generic.List<global::GamePlayEvent.BaseOption>>();
						break;
					case "ConfigCancelOpts":
						instance.ConfigCancelOpts = reader.Read<System.Collections.Generic.List<global::GamePlayEvent.BaseOption>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// ConfirmOpts and CancelOpts are read here but never written above. They get
					// values only when the saved data already holds these keys, and otherwise keep
					// their constructor values.
					case "ConfirmOpts":
						instance.ConfirmOpts = reader.Read<System.Collections.Generic.List<global::GamePlayEvent.IOptionFunction>>();
						break;
					case "CancelOpts":
						instance.CancelOpts = reader.Read<System.Collections.Generic.List<global::GamePlayEvent.IOptionFunction>>();
						break;
					default:
						// Unknown keys are skipped so the next property can still be read.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Created with the parameterless constructor, then filled by the overload above.
			var instance = new global::GamePlayEvent.ShowMsgInfoOption();
			ReadObject<T>(reader, instance);
			return instance;
		}

		
	}

	public class ES3UserType_GamePlayEvent_ShowMsgInfoOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer comes from ES3UserType_GamePlayEvent_ShowMsgInfoOption.Instance,
		/// which is null if that type has not been constructed.
		/// </summary>
		public ES3UserType_GamePlayEvent_ShowMsgInfoOptionArray() : base(typeof(global::GamePlayEvent.ShowMsgInfoOption[]), ES3UserType_GamePlayEvent_ShowMsgInfoOption.Instance)
		{
			Instance = this;
		}
	}
}
