/*
 * Converts MOD.BattleTriggerData to and from ES3 data under three keys: an enum trigger type and
 * two lists, one of BaseBranchCheck entries and one of GamePlayEvent.BaseOption entries. Reading
 * sets fields by matching key names and skips unknown keys, and the parameterless read creates a
 * new object first. The array serializer copies the element serializer's static Instance when it
 * is built, so the element serializer has to exist first.
 */
using UnityEngine;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine.Scripting;
using MOD;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"TriggerType", "Checks", "Options"})]
	public class ES3UserType_MOD_BattleTriggerData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Stores itself as the shared Instance and sets priority 1 when constructed.
		public ES3UserType_MOD_BattleTriggerData() : base(typeof(MOD.BattleTriggerData)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.BattleTriggerData)obj;
			
			writer.WriteProperty("TriggerType", instance.TriggerType, ES3Type_enum.Instance);
			// Both list serializers are looked up through ES3TypeMgr on each write. On read, the
			// reader resolves the list type from the generic argument alone.
			writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
			writer.WriteProperty("Options", instance.Options, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.BattleTriggerData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TriggerType":
						instance.TriggerType = reader.Read<EBattleSkillTrigger>(ES3Type_enum.Instance);
						break;
					case "Checks":
						instance.Checks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "Options":
						instance.Options = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					// Any key other than the three written above is skipped, so extra keys in the
					// data do not stop loading.
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.BattleTriggerData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_BattleTriggerDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_MOD_BattleTriggerData.Instance when built, so it receives null if the
		/// element serializer has not been constructed yet.
		/// </summary>
		public ES3UserType_MOD_BattleTriggerDataArray() : base(typeof(MOD.BattleTriggerData[]), ES3UserType_MOD_BattleTriggerData.Instance)
		{
			Instance = this;
		}
	}
}
