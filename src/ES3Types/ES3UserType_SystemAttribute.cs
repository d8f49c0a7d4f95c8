/*
 * Saves and loads SystemAttribute for Easy Save 3 as fourteen named properties covering sanity
 * values, check borders, flags and a save string. Most numbers are VariableData<int>, and one is
 * VariableData<float>. Their serializers are looked up from the type manager when writing and
 * inferred from the generic argument when reading. The flags use VariableBool, and Limit and
 * SanRangeData use their own user types. The fill overload of ReadObject assigns only names
 * present in the stream, and the creating overload starts from a new SystemAttribute.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("MaxSan", "NewPersonUseSan", "AddConceptRecoverSan", "SanCheckFailRatio", "Limit", "GreatSuccessBorder", "GreatFailBorder", "IsCanFood", "SanRangeData", "AddDiceAgainConsume", "CanBeHealed", "CanBeSearchedItems", "CanTriggerConceptTrait", "AttributeSaveStr")]
	public class ES3UserType_SystemAttribute : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SystemAttribute() : base(typeof(SystemAttribute)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (SystemAttribute)obj;
			
			// GetES3Type runs on every write, seven lookups in this method: six for
			// VariableData<int> and one for VariableData<float>.
			writer.WriteProperty("MaxSan", instance.MaxSan, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<int>)));
			writer.WriteProperty("NewPersonUseSan", instance.NewPersonUseSan, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<int>)));
			writer.WriteProperty("AddConceptRecoverSan", instance.AddConceptRecoverSan, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<int>)));
			writer.WriteProperty("SanCheckFailRatio", instance.SanCheckFailRatio, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<float>)));
			// Limit and SanRangeData use the static Instance of their user types, so those
			// serializers must be constructed before this type is written or read.
			writer.WriteProperty("Limit", instance.Limit, ES3UserType_EventSelectLimitData.Instance);
			writer.WriteProperty("GreatSuccessBorder", instance.GreatSuccessBorder, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<int>)));
			writer.WriteProperty("GreatFailBorder", instance.GreatFailBorder, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<int>)));
			// The four VariableBool flags, IsCanFood, CanBeHealed, CanBeSearchedItems and
			// CanTriggerConceptTrait, share ES3UserType_VariableBool.Instance.
			writer.WriteProperty("IsCanFood", instance.IsCanFood, ES3UserType_VariableBool.Instance);
			writer.WriteProperty("SanRangeData", instance.SanRangeData, ES3UserType_SanStateRangeData.Instance);
			writer.WriteProperty("AddDiceAgainConsume", instance.AddDiceAgainConsume, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<int>)));
			writer.WriteProperty("CanBeHealed", instance.CanBeHealed, ES3UserType_VariableBool.Instance);
			writer.WriteProperty("CanBeSearchedItems", instance.CanBeSearchedItems, ES3UserType_VariableBool.Instance);
			writer.WriteProperty("CanTriggerConceptTrait", instance.CanTriggerConceptTrait, ES3UserType_VariableBool.Instance);
			// AttributeSaveStr is stored as a plain string; its content is not interpreted here.
			writer.WriteProperty("AttributeSaveStr", instance.AttributeSaveStr, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SystemAttribute)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "MaxSan":
						// Unlike the write side, no ES3Type is given; the reader picks the
						// serializer for VariableData<int> from the generic argument.
						instance.MaxSan = reader.Read<VariableData<int>>();
						break;
					case "NewPersonUseSan":
						instance.NewPersonUseSan = reader.Read<VariableData<int>>();
						break;
					case "AddConceptRecoverSan":
						instance.AddConceptRecoverSan = reader.Read<VariableData<int>>();
						break;
					case "SanCheckFailRatio":
						// SanCheckFailRatio is the only float-based VariableData, so its read must
						// use VariableData<float> to match what WriteObject stored.
						instance.SanCheckFailRatio = reader.Read<VariableData<float>>();
						break;
					case "Limit":
						instance.Limit = reader.Read<EventSelectLimitData>(ES3UserType_EventSelectLimitData.Instance);
						break;
					case "GreatSuccessBorder":
						instance.GreatSuccessBorder = reader.Read<VariableData<int>>();
						break;
					case "GreatFailBorder":
						instance.GreatFailBorder = reader.Read<VariableData<int>>();
						break;
					case "IsCanFood":
						instance.IsCanFood = reader.Read<VariableBool>(ES3UserType_VariableBool.Instance);
						break;
					case "SanRangeData":
						instance.SanRangeData = reader.Read<SanStateRangeData>(ES3UserType_SanStateRangeData.Instance);
						break;
					case "AddDiceAgainConsume":
						instance.AddDiceAgainConsume = reader.Read<VariableData<int>>();
						break;
					case "CanBeHealed":
						instance.CanBeHealed = reader.Read<VariableBool>(ES3UserType_VariableBool.Instance);
						break;
					case "CanBeSearchedItems":
						instance.CanBeSearchedItems = reader.Read<VariableBool>(ES3UserType_VariableBool.Instance);
						break;
					case "CanTriggerConceptTrait":
						instance.CanTriggerConceptTrait = reader.Read<VariableBool>(ES3UserType_VariableBool.Instance);
						break;
					case "AttributeSaveStr":
						instance.AttributeSaveStr = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Names not listed above are skipped so a stream with extra entries still
						// loads the rest.
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Fields missing from the stream keep whatever the SystemAttribute constructor gives them.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new SystemAttribute();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_SystemAttributeArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element serializer from ES3UserType_SystemAttribute.Instance, which must
		/// already be set.
		/// </summary>
		public ES3UserType_SystemAttributeArray() : base(typeof(SystemAttribute[]), ES3UserType_SystemAttribute.Instance)
		{
			Instance = this;
		}
	}
}
