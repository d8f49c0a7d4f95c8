/*
 * Saves and loads GamePlayEvent.ShowSelectPanelOption through Easy Save 3 as four named
 * properties. Options is an OptionData array, NOptions is a List of OptionData, and Skills is a
 * List of SkillContent, along with _baseKey. Write and read use matching keys. Loading creates a
 * new instance and assigns each recognised key.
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
	/// Preserve keeps this type from being removed by Unity's code stripping. The attribute lists
	/// the four keys handled below.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Options", "NOptions", "Skills", "_baseKey")]
	public class ES3UserType_GamePlayEvent_ShowSelectPanelOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_ShowSelectPanelOption() : base(typeof(global::GamePlayEvent.ShowSelectPanelOption)){ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GamePlayEvent.ShowSelectPanelOption)obj;
			
			// Options and NOptions both hold OptionData but are separate fields. The array uses
			// the fixed array serializer, while the list's serializer comes from ES3TypeMgr.
			writer.WriteProperty("Options", instance.Options, ES3UserType_GamePlayEvent_OptionDataArray.Instance);
			writer.WriteProperty("NOptions", instance.NOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<global::GamePlayEvent.OptionData>)));
			// The serializer for Skills is looked up by the exact List type each time an object is
			// written.
			writer.WriteProperty("Skills", instance.Skills, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<global::GamePlayEvent.SkillContent>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GamePlayEvent.ShowSelectPanelOption)obj;
			
			// Keys are applied in data order. Fields without a key keep their constructor values.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Options":
						instance.Options = reader.Read<global::GamePlayEvent.OptionData[]>(ES3UserType_GamePlayEvent_OptionDataArray.Instance);
						break;
					case "NOptions":
						// No serializer is passed, so the reader resolves it from the List type
						// argument.
						instance.NOptions = reader.Read<System.Collections.Generic.List<global::GamePlayEvent.OptionData>>();
						break;
					case "Skills":
						instance.Skills = reader.Read<System.Collections.Generic.List<global::GamePlayEvent.SkillContent>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unknown keys are skipped so data with extra properties still loads.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new instance is created, then filled by the overload above.
			var instance = new global::GamePlayEvent.ShowSelectPanelOption();
			ReadObject<T>(reader, instance);
			return instance;
		}

		
	}

	public class ES3UserType_GamePlayEvent_ShowSelectPanelOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Requires the element type to have set its Instance first, otherwise null is passed.
		/// </summary>
		public ES3UserType_GamePlayEvent_ShowSelectPanelOptionArray() : base(typeof(global::GamePlayEvent.ShowSelectPanelOption[]), ES3UserType_GamePlayEvent_ShowSelectPanelOption.Instance)
		{
			Instance = this;
		}
	}
}
