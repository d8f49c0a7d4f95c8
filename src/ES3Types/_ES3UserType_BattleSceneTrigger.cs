/*
 * Saves and loads BattleSceneTrigger objects through ES3. WriteObject stores ConfigChecks and
 * OverrideBattleScene. The two-argument ReadObject assigns fields by stored name, including Checks
 * when the data holds it, and skips anything unrecognised. The one-argument ReadObject creates a
 * fresh BattleSceneTrigger and fills it through that same method, so both load paths share one set
 * of field rules.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ConfigChecks", "OverrideBattleScene", "Checks")]
	public class ES3UserType_BattleSceneTrigger : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSceneTrigger() : base(typeof(BattleSceneTrigger))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSceneTrigger)obj;
			
				writer.WriteProperty("ConfigChecks", instance.ConfigChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
				writer.WriteProperty("OverrideBattleScene", instance.OverrideBattleScene, ES3Type_string.Instance);
			}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSceneTrigger)obj;
			// Each name found in the data is handled once. Any field not mentioned keeps the value
			// already on the object, which for a newly created object is its constructor default.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ConfigChecks":
						instance.ConfigChecks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "OverrideBattleScene":
						instance.OverrideBattleScene = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					
					case "Checks":
						instance.Checks = reader.Read<System.Collections.Generic.List<IBranchCheck>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		/// <summary>
		/// Used when there is no existing object to load into: it builds one with the parameterless
		/// constructor, then delegates the field assignment.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSceneTrigger();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSceneTriggerArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element handler from ES3UserType_BattleSceneTrigger.Instance at construction,
		/// so that class must already have been created for this handler to be non-null.
		/// </summary>
		public ES3UserType_BattleSceneTriggerArray() : base(typeof(BattleSceneTrigger[]), ES3UserType_BattleSceneTrigger.Instance)
		{
			Instance = this;
		}
	}
}
