/*
 * Serializes HeroInfoData through Easy Save 3 as four lists: event records, clue records,
 * rule-module clue records and task-chain records. Each list is written with the ES3Type that the
 * type manager finds for its closed List type. Each is read back with the generic Read, which
 * finds its serializer from the type argument. The element types' own serializers do the per-item
 * work, so this type only maps names to fields.
 */
using System.Collections.Generic;

namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"EventRecords", "ClueRecords", "RuleModuleClueDatas", "TaskChainRecords"})]
	public class ES3UserType_HeroInfoData : ES3ObjectType {
		public static ES3Type Instance;

		public ES3UserType_HeroInfoData() : base(typeof(HeroInfoData))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (HeroInfoData)obj;
			
			writer.WriteProperty("EventRecords", instance.EventRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MapRecordValue>)));
			writer.WriteProperty("ClueRecords", instance.ClueRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<ClueRecord>)));
			// The two MOD element types are written with full names because this file has no using
			// directive for MOD.
			writer.WriteProperty("RuleModuleClueDatas", instance.RuleModuleClueDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.RuleModuleClueRecord>)));
			writer.WriteProperty("TaskChainRecords", instance.TaskChainRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.TaskChainRecord>)));
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (HeroInfoData)obj;
			// Each case assigns the list that Read returns rather than adding to the existing one,
			// so entries on the instance before loading are replaced.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "EventRecords":
						instance.EventRecords = reader.Read<System.Collections.Generic.List<MapRecordValue>>();
						break;
					case "ClueRecords":
						instance.ClueRecords = reader.Read<System.Collections.Generic.List<ClueRecord>>();
						break;
					case "RuleModuleClueDatas":
						instance.RuleModuleClueDatas = reader.Read<System.Collections.Generic.List<MOD.RuleModuleClueRecord>>();
						break;
					case "TaskChainRecords":
						instance.TaskChainRecords = reader.Read<System.Collections.Generic.List<MOD.TaskChainRecord>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new HeroInfoData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	
	public class ES3UserType_HeroInfoDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_HeroInfoData.Instance, so the element serializer must be built
		/// before this array type.
		/// </summary>
		public ES3UserType_HeroInfoDataArray() : base(typeof(HeroInfoData[]), ES3UserType_HeroInfoData.Instance)
		{
			Instance = this;
		}
	}
}
