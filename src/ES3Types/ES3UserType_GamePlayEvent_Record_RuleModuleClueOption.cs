/*
 * Converts a record's rule module clue option to and from Easy Save data: a config key string, a
 * State enum of type MOD.EModuleProgressEventState, and a base key. Writing emits the three named
 * properties. Reading assigns them as their names arrive and skips any other name. The
 * parameterless reader makes a new option to fill. The array handler depends on this handler's
 * Instance being set first.
 */
using System;
using UnityEngine;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] {"ConfigKey", "State", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Record_RuleModuleClueOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_RuleModuleClueOption() : base(typeof(GamePlayEvent.Record.RuleModuleClueOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Record.RuleModuleClueOption)obj;
			
			writer.WriteProperty("ConfigKey", instance.ConfigKey, ES3Type_string.Instance);
			// State uses the shared enum handler, and reading names the exact enum type to convert
			// back into.
			writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Record.RuleModuleClueOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ConfigKey":
						instance.ConfigKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "State":
						// The type argument fixes the enum that the stored value becomes.
						instance.State = reader.Read<MOD.EModuleProgressEventState>(ES3Type_enum.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Example: stored ConfigKey and Old fill ConfigKey, skip Old, and leave State
					// and _baseKey at their defaults.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The option type needs a parameterless constructor for this call.
			var instance = new GamePlayEvent.Record.RuleModuleClueOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Record_RuleModuleClueOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element handler's Instance once; building this handler before the element
		/// handler leaves that element type null.
		/// </summary>
		public ES3UserType_GamePlayEvent_Record_RuleModuleClueOptionArray() : base(typeof(GamePlayEvent.Record.RuleModuleClueOption[]), ES3UserType_GamePlayEvent_Record_RuleModuleClueOption.Instance)
		{
			Instance = this;
		}
	}
}
