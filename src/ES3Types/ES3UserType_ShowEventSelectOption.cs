/*
 * Saves and loads GamePlayEvent.ShowEventSelectOption through Easy Save 3 as five named
 * properties. These are a localization key, two flags, an OptionData array and _baseKey. The same
 * key names are used for writing and reading. Loading builds a new object and assigns each
 * recognised key in the order the data lists them.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;
using UnityEngine.SceneManagement;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using DG.Tweening;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps the type from being removed by Unity's code stripping. The attribute lists
	/// the same five keys used below.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Localization_Name", "IsOpenTrait", "IsJumpDec", "Opts", "_baseKey")]
	public class ES3UserType_GamePlayEvent_ShowEventSelectOption : ES3ObjectType
	{
		/// <summary>
		/// Null until the constructor runs; the array type takes its element serializer from here.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_ShowEventSelectOption() : base(typeof(global::GamePlayEvent.ShowEventSelectOption)){ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GamePlayEvent.ShowEventSelectOption)obj;
			
			writer.WriteProperty("Localization_Name", instance.Localization_Name, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("IsOpenTrait", instance.IsOpenTrait, ES3Type_bool.Instance);
			writer.WriteProperty("IsJumpDec", instance.IsJumpDec, ES3Type_bool.Instance);
			// Opts is an OptionData array, so it goes through the dedicated OptionData array
			// serializer both when written and when read.
			writer.WriteProperty("Opts", instance.Opts, ES3UserType_GamePlayEvent_OptionDataArray.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GamePlayEvent.ShowEventSelectOption)obj;
			
			// A key that is absent from the data leaves its field at its constructor value. A
			// repeated key overwrites the earlier value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Localization_Name":
						instance.Localization_Name = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "IsOpenTrait":
						// System.Boolean is the same type as bool, so this matches the
						// ES3Type_bool used when writing.
						instance.IsOpenTrait = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsJumpDec":
						instance.IsJumpDec = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Opts":
						instance.Opts = reader.Read<global::GamePlayEvent.OptionData[]>(ES3UserType_GamePlayEvent_OptionDataArray.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unknown keys are skipped so the rest of the object still loads.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Built with the parameterless constructor and filled by the overload above.
			var instance = new global::GamePlayEvent.ShowEventSelectOption();
			ReadObject<T>(reader, instance);
			return instance;
		}

		
	}

	public class ES3UserType_GamePlayEvent_ShowEventSelectOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes null as the element serializer if ES3UserType_GamePlayEvent_ShowEventSelectOption
		/// has not been constructed yet.
		/// </summary>
		public ES3UserType_GamePlayEvent_ShowEventSelectOptionArray() : base(typeof(global::GamePlayEvent.ShowEventSelectOption[]), ES3UserType_GamePlayEvent_ShowEventSelectOption.Instance)
		{
			Instance = this;
		}
	}
}
