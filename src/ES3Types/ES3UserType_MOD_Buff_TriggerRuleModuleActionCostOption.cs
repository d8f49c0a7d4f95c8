/*
 * Lets ES3 persist MOD.Buff_TriggerRuleModuleActionCostOption as two named properties, the int
 * ActionCost and the SourceKey string. WriteObject writes both. The reading overloads create a new
 * object and then assign each known name they find, skipping the rest. A paired array type reuses
 * this serializer.
 */
using System;
using UnityEngine;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"ActionCost", "SourceKey"})]
	public class ES3UserType_MOD_Buff_TriggerRuleModuleActionCostOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_TriggerRuleModuleActionCostOption() : base(typeof(MOD.Buff_TriggerRuleModuleActionCostOption))
		{ 
            Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_TriggerRuleModuleActionCostOption)obj;
			
			// ActionCost is saved as a plain int through ES3Type_int, so any value in the int
			// range is stored unchanged.
			writer.WriteProperty("ActionCost", instance.ActionCost, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_TriggerRuleModuleActionCostOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ActionCost":
						// The value is read with the same int serializer that wrote it, keeping
						// the saved and loaded representations matched.
						instance.ActionCost = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// The new object is created here and filled by the overload above, so both reading paths
		// share one property switch.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_TriggerRuleModuleActionCostOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_TriggerRuleModuleActionCostOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer must be constructed before this one, since its Instance is read
		/// at this point.
		/// </summary>
		public ES3UserType_MOD_Buff_TriggerRuleModuleActionCostOptionArray() : base(typeof(MOD.Buff_TriggerRuleModuleActionCostOption[]), ES3UserType_MOD_Buff_TriggerRuleModuleActionCostOption.Instance)
		{
			Instance = this;
		}
	}
}
