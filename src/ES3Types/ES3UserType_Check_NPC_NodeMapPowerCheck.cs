/*
 * Lets Easy Save 3 store and load Check.NPC.NodeMapPowerCheck and arrays of it. Target_Node is a
 * GamePlayEvent.TargetData, handed to that type's serializer through its static Instance.
 * IsConsume is a flag and _key a string. Reading assigns each recognized key onto the object.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target_Node", "IsConsume", "_key")]
	public class ES3UserType_Check_NPC_NodeMapPowerCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Check_NPC_NodeMapPowerCheck() : base(typeof(Check.NPC.NodeMapPowerCheck))
		{ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Check.NPC.NodeMapPowerCheck)obj;
			
			// Uses ES3UserType_GamePlayEvent_TargetData.Instance as it stands at this call, so
			// that serializer must already exist.
			writer.WriteProperty("Target_Node", instance.Target_Node, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("IsConsume", instance.IsConsume, ES3Type_bool.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Check.NPC.NodeMapPowerCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Node":
						instance.Target_Node = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "IsConsume":
						instance.IsConsume = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Other keys are skipped, and missing fields stay at their constructed
					// defaults.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Check.NPC.NodeMapPowerCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Check_NPC_NodeMapPowerCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element serializer's Instance here, so the order in which the two are
		/// created matters.
		/// </summary>
		public ES3UserType_Check_NPC_NodeMapPowerCheckArray() : base(typeof(Check.NPC.NodeMapPowerCheck[]), ES3UserType_Check_NPC_NodeMapPowerCheck.Instance)
		{
			Instance = this;
		}
	}
}
