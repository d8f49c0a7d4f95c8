/*
 * Persists ConceptTraitTriggerRecord through Easy Save 3 as four named properties: a
 * MOD.EConceptTraitTrigger value, explore and battle skill ids, and a trigger count. WriteObject
 * emits all four every time. ReadObject dispatches on each stored name, so the properties may come
 * in any order and unknown ones are skipped. The factory overload builds an empty record and fills
 * it with the same routine. The array type relies on the element converter's Instance having been
 * set first.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Trigger","ExploreSkillId","BattleSkillId","TriggerCount"})]
	public class ES3UserType_ConceptTraitTriggerRecord : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ConceptTraitTriggerRecord() : base(typeof(global::ConceptTraitTriggerRecord)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::ConceptTraitTriggerRecord)obj;
			
			writer.WriteProperty("Trigger", instance.Trigger, ES3Type_enum.Instance);
			// The two skill ids and the count are plain ints, written and read with ES3Type_int on
			// both sides, so changing one field's type means changing its write and its read
			// together.
			writer.WriteProperty("ExploreSkillId", instance.ExploreSkillId, ES3Type_int.Instance);
			writer.WriteProperty("BattleSkillId", instance.BattleSkillId, ES3Type_int.Instance);
			writer.WriteProperty("TriggerCount", instance.TriggerCount, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::ConceptTraitTriggerRecord)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Trigger":
						instance.Trigger = reader.Read<MOD.EConceptTraitTrigger>(ES3Type_enum.Instance);
						break;
					case "ExploreSkillId":
						instance.ExploreSkillId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "BattleSkillId":
						instance.BattleSkillId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TriggerCount":
						instance.TriggerCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// A record whose stored data lacks, say, TriggerCount comes back with the count left at
		// the constructor's value rather than failing.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::ConceptTraitTriggerRecord();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_ConceptTraitTriggerRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ConceptTraitTriggerRecordArray() : base(typeof(global::ConceptTraitTriggerRecord[]), ES3UserType_ConceptTraitTriggerRecord.Instance)
		{
			Instance = this;
		}
	}
}
