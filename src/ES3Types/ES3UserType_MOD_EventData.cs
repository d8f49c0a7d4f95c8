/*
 * Serializes event data, namely scenario, search config, relation event, trigger list and tags, as
 * a plain object keyed by field name. The reader either fills a given instance or creates one with
 * the parameterless constructor and fills that, both through the same switch, and keys not handled
 * there are skipped.
 */
using UnityEngine;
using System.Collections.Generic;
using MOD;
using GamePlayEvent;
using GamePlayTag;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Scenario", "Search", "RelationEvent", "Triggers", "Tags")]
	public class ES3UserType_MOD_EventData : ES3ObjectType
	{
		/// <summary>
		/// Published by the constructor for use as the array type's element serializer.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_MOD_EventData() : base(typeof(global::MOD_EventData)){Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MOD_EventData)obj;
			
		
			writer.WriteProperty("Scenario", instance.Scenario, ES3UserType_MOD_ScenarioConfig.Instance);
			// Search has no user type in this code, so its serializer is found through the type
			// manager, the same way the read case finds it.
			writer.WriteProperty("Search", instance.Search, ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.SearchConfig)));
			writer.WriteProperty("RelationEvent", instance.RelationEvent, ES3UserType_RoleRelationEvent.Instance);
			// The trigger list is written with the serializer for its closed list type.
			writer.WriteProperty("Triggers", instance.Triggers, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.TriggerEvent>)));
			writer.WriteProperty("Tags", instance.Tags, ES3UserType_GamePlayTag_TagsConfig.Instance);
        }

		/// <summary>
		/// Assigns each matched key to its field; fields without a key in the save are left
		/// unchanged.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MOD_EventData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Scenario":
						instance.Scenario = reader.Read<MOD.ScenarioConfig>(ES3UserType_MOD_ScenarioConfig.Instance);
						break;
					case "Search":
						instance.Search = reader.Read<MOD.SearchConfig>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.SearchConfig)));
						break;
					case "RelationEvent":
						instance.RelationEvent = reader.Read<global::RoleRelationEvent>(ES3UserType_RoleRelationEvent.Instance);
						break;
					case "Triggers":
						// The loaded trigger list replaces the existing one rather than adding to
						// it.
						instance.Triggers = reader.Read<System.Collections.Generic.List<GamePlayEvent.TriggerEvent>>();
						break;
					case "Tags":
						instance.Tags = reader.Read<GamePlayTag.TagsConfig>(ES3UserType_GamePlayTag_TagsConfig.Instance);
						break;
					default:
						// Skip consumes the value of an unknown key so the next key is read
						// correctly.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new instance starts with constructor defaults, which remain for any key the save
			// does not contain.
			var instance = new global::MOD_EventData();
			this.ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_EventDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_MOD_EventData.Instance when constructed, so that serializer must
		/// already exist.
		/// </summary>
		public ES3UserType_MOD_EventDataArray() : base(typeof(global::MOD_EventData[]), ES3UserType_MOD_EventData.Instance)
		{
			Instance = this;
		}
	}
}
