/*
 * Serializes BattlefieldTrigger through ES3 as two properties: a default scene string and a list
 * of BattleSceneTrigger overrides. WriteObject writes both keys, ReadObject<T>(reader, obj)
 * assigns whichever are present and skips unknown ones, and ReadObject<T>(reader) fills a new
 * BattlefieldTrigger. The room config serializers in this document reach it through the static
 * Instance for their Battlefield property.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
		[ES3PropertiesAttribute(new string[] {"DefaultBattleScene", "OverrideBattleScenes"})]
	public class ES3UserType_BattlefieldTrigger : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_BattlefieldTrigger() : base(typeof(BattlefieldTrigger)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattlefieldTrigger)obj;
			
			writer.WriteProperty("DefaultBattleScene", instance.DefaultBattleScene, ES3Type_string.Instance);
			
			// The override list serializer is looked up from List<BattleSceneTrigger> on each
			// write.
			writer.WriteProperty("OverrideBattleScenes", instance.OverrideBattleScenes, ES3TypeMgr.GetES3Type(typeof(List<BattleSceneTrigger>)));
			}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattlefieldTrigger)obj;
			// An absent OverrideBattleScenes key leaves that list as it was before the read.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "DefaultBattleScene":
						instance.DefaultBattleScene = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					
					case "OverrideBattleScenes":
						instance.OverrideBattleScenes = reader.Read<System.Collections.Generic.List<BattleSceneTrigger>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattlefieldTrigger();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattlefieldTriggerArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built from ES3UserType_BattlefieldTrigger.Instance as it stands now, so the element
		/// serializer must be constructed first.
		/// </summary>
		public ES3UserType_BattlefieldTriggerArray() : base(typeof(BattlefieldTrigger[]), ES3UserType_BattlefieldTrigger.Instance){Instance = this;}
	}
}
