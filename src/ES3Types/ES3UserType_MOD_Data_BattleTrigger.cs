/*
 * Stores the single list of battle-trigger records held by a MOD_Data_BattleTrigger component,
 * writing and reading it under the name EventDatas.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"EventDatas", "serializationData"})]
	public class ES3UserType_MOD_Data_BattleTrigger : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Data_BattleTrigger() : base(typeof(MOD_Data_BattleTrigger))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (MOD_Data_BattleTrigger)obj;

			// ES3TypeMgr resolves the serializer for List<MOD.BattleTriggerData>, so each element
			// goes through whatever serializer that record type has. Reading assigns the loaded
			// list to the field, replacing the previous one.
			writer.WriteProperty("EventDatas", instance.EventDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.BattleTriggerData>)));
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD_Data_BattleTrigger)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "EventDatas":
						instance.EventDatas = reader.Read<System.Collections.Generic.List<MOD.BattleTriggerData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3UserType_MOD_Data_BattleTriggerArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Requires ES3UserType_MOD_Data_BattleTrigger to be constructed first, since its Instance
		/// is passed here as the element serializer.
		/// </summary>
		public ES3UserType_MOD_Data_BattleTriggerArray() : base(typeof(MOD_Data_BattleTrigger[]), ES3UserType_MOD_Data_BattleTrigger.Instance)
		{
			Instance = this;
		}
	}
}
