/*
 * Serializes GamePlayEvent.Hero.FreshNpcPosOption through Easy Save 3 as five named properties.
 * Target_Role is handed to the TargetData serializer's static Instance, so that serializer must
 * already be constructed when a write or read happens. Loading is driven by the names present in
 * the data. Names with no case are skipped, and fields absent from the data keep the values the
 * parameterless constructor gave them.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "Set", "Target_Role", "Pos", "Dir", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_Hero_FreshNpcPosOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Hero_FreshNpcPosOption() : base(typeof(GamePlayEvent.Hero.FreshNpcPosOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GamePlayEvent.Hero.FreshNpcPosOption)obj;
			
			writer.WriteProperty("Set", instance.Set, ES3Type_enum.Instance);
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("Pos", instance.Pos, ES3Type_Vector3.Instance);
			writer.WriteProperty("Dir", instance.Dir, ES3Type_enum.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GamePlayEvent.Hero.FreshNpcPosOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Set":
						instance.Set = reader.Read<global::GamePlayEvent.Hero.FreshNpcPosOption.ESet>(ES3Type_enum.Instance);
						break;
					case "Target_Role":
						// Reads through the same TargetData serializer used on write, so both
						// sides must agree on that nested format.
						instance.Target_Role = reader.Read<global::GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Pos":
						instance.Pos = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "Dir":
						instance.Dir = reader.Read<global::ERoleDir>(ES3Type_enum.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unknown names are skipped rather than failing, so data written with extra
					// properties still loads.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::GamePlayEvent.Hero.FreshNpcPosOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hero_FreshNpcPosOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes the element serializer's Instance at construction time, so the element type must
		/// be constructed before this array type.
		/// </summary>
		public ES3UserType_GamePlayEvent_Hero_FreshNpcPosOptionArray() : base(typeof(global::GamePlayEvent.Hero.FreshNpcPosOption[]), ES3UserType_GamePlayEvent_Hero_FreshNpcPosOption.Instance)
		{
			Instance = this;
		}
	}
}
