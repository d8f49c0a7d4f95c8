/*
 * Saves and restores GamePlayEvent.Hero.NpcSwitchModelOption with Easy Save 3 as three named
 * properties: a TargetData reference and two strings. Writing emits all three in a fixed order.
 * Reading takes them in whatever order the data lists them and ignores any other names.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "Target_Role", "SwitchKey", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_Hero_NpcSwitchModelOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Hero_NpcSwitchModelOption() : base(typeof(GamePlayEvent.Hero.NpcSwitchModelOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GamePlayEvent.Hero.NpcSwitchModelOption)obj;
			
			// Target_Role goes through the TargetData serializer's static Instance, which has to
			// be set before this write runs.
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("SwitchKey", instance.SwitchKey, ES3Type_string.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GamePlayEvent.Hero.NpcSwitchModelOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Role":
						instance.Target_Role = reader.Read<global::GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "SwitchKey":
						instance.SwitchKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Each case string must equal the name used in WriteObject. If one changes,
					// older data with the old name falls to the default branch and the field keeps
					// its constructor value.
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::GamePlayEvent.Hero.NpcSwitchModelOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hero_NpcSwitchModelOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hero_NpcSwitchModelOptionArray() : base(typeof(global::GamePlayEvent.Hero.NpcSwitchModelOption[]), ES3UserType_GamePlayEvent_Hero_NpcSwitchModelOption.Instance)
		{
			Instance = this;
		}
	}
}
