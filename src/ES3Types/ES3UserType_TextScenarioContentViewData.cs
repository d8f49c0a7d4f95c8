/*
 * Saves and loads TextScenarioContentViewData for Easy Save 3 as three properties. Data is handled
 * by the ScenarioData serializer, ScenarioIcon by the TextureResourceReference serializer, and
 * State by the general enum serializer. Loading matches stored names to fields and skips any
 * others.
 */
using UnityEngine;
using System;
using ES3Types;
using Sirenix.OdinInspector;
using UnityEngine.Scripting;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Data", "ScenarioIcon", "State"})]
	public class ES3UserType_TextScenarioContentViewData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_TextScenarioContentViewData() : base(typeof(global::TextScenarioContentViewData)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::TextScenarioContentViewData)obj;

			// ScenarioIcon goes through the TextureResourceReference serializer, which saves only
			// a reference type and key, not texture contents.
			writer.WriteProperty("Data", instance.Data, ES3UserType_MOD_ScenarioData.Instance);
			writer.WriteProperty("ScenarioIcon", instance.ScenarioIcon, ES3UserType_TextureResourceReference.Instance);
			// State is written with the general enum serializer; the concrete ERelationState type
			// is given only when reading.
			writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::TextScenarioContentViewData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Data":
						instance.Data = reader.Read<MOD.ScenarioConfig.ScenarioData>(ES3UserType_MOD_ScenarioData.Instance);
						break;
					case "ScenarioIcon":
						instance.ScenarioIcon = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "State":
						// The generic argument ERelationState tells the enum serializer which enum
						// to produce from the stored value.
						instance.State = reader.Read<global::ERelationState>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The new instance's fields stay at constructor values for any property the save
			// lacks.
			var instance = new global::TextScenarioContentViewData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_TextScenarioContentViewDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element serializer's Instance as it is at construction, so that type must be
		/// constructed first.
		/// </summary>
		public ES3UserType_TextScenarioContentViewDataArray() : base(typeof(global::TextScenarioContentViewData[]), ES3UserType_TextScenarioContentViewData.Instance)
		{
			Instance = this;
		}
	}
}
