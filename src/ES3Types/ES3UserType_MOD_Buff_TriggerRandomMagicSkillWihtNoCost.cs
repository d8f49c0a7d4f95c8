/*
 * Saves and loads MOD.Buff_TriggerRandomMagicSkillWihtNoCost for ES3 as a single SourceKey string
 * property. Writing emits that property, and reading creates a new object and copies in each
 * recognised name. A second class extends the same handling to arrays of this type.
 */
using System;
using UnityEngine;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"SourceKey"})]
	public class ES3UserType_MOD_Buff_TriggerRandomMagicSkillWihtNoCost : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_TriggerRandomMagicSkillWihtNoCost() : base(typeof(MOD.Buff_TriggerRandomMagicSkillWihtNoCost))
		{ 
            Instance = this;
			priority = 1;
		}

		// Only SourceKey is written by this method, so it is the only value this serializer can
		// restore.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_TriggerRandomMagicSkillWihtNoCost)obj;
			
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_TriggerRandomMagicSkillWihtNoCost)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Loading always starts from a newly constructed object, so fields not found in the data
		// keep whatever the parameterless constructor gives them.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_TriggerRandomMagicSkillWihtNoCost();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_TriggerRandomMagicSkillWihtNoCostArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on the element serializer's constructor having already run; otherwise the static
		/// Instance passed here is still null.
		/// </summary>
		public ES3UserType_MOD_Buff_TriggerRandomMagicSkillWihtNoCostArray() : base(typeof(MOD.Buff_TriggerRandomMagicSkillWihtNoCost[]), ES3UserType_MOD_Buff_TriggerRandomMagicSkillWihtNoCost.Instance)
		{
			Instance = this;
		}
	}
}
