/*
 * Saves and loads OpenSceneBlindPanelOption objects through ES3, and adds an array type for arrays
 * of them. The stored properties are the IsYog bool and the _baseKey string. Reading walks the
 * names in the stored data, assigns the two it knows and skips the rest. A fresh load creates the
 * object with its parameterless constructor first and then fills it, so a missing property leaves
 * that constructor's value.
 */
using System;
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"IsYog", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Hall_OpenSceneBlindPanelOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hall_OpenSceneBlindPanelOption() : base(typeof(GamePlayEvent.Hall.OpenSceneBlindPanelOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Hall.OpenSceneBlindPanelOption)obj;
			
			// IsYog is stored through the built-in bool serializer, under the same name that
			// ReadObject matches on.
			writer.WriteProperty("IsYog", instance.IsYog, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Hall.OpenSceneBlindPanelOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsYog":
						instance.IsYog = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unknown names are skipped rather than rejected, so extra properties in
						// the stored data do not stop loading.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Hall.OpenSceneBlindPanelOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hall_OpenSceneBlindPanelOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built on the element serializer's static Instance as it stands at construction, so that
		/// serializer must exist before this one.
		/// </summary>
		public ES3UserType_GamePlayEvent_Hall_OpenSceneBlindPanelOptionArray() : base(typeof(GamePlayEvent.Hall.OpenSceneBlindPanelOption[]), ES3UserType_GamePlayEvent_Hall_OpenSceneBlindPanelOption.Instance)
		{
			Instance = this;
		}
	}
}
