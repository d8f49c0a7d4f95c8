/*
 * Saves and loads GamePlayEvent.NPC.RoleUseTransPosOption with Easy Save 3, storing a single
 * TargetData field and the _baseKey string, plus an array serializer that reuses the element one.
 * Writes go out by name and reads match names back, skipping anything unrecognised.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Target", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_NPC_RoleUseTransPosOption : ES3ObjectType
	{
		// Static handle that other serializers pass in, such as the array type below. It is
		// assigned when the constructor runs.
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_RoleUseTransPosOption() : base(typeof(GamePlayEvent.NPC.RoleUseTransPosOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.RoleUseTransPosOption)obj;
			
			writer.WriteProperty("Target", instance.Target, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		// Fills an existing object by assigning once for each stored name. If a name is repeated
		// in the data, the later value overwrites the earlier one.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.RoleUseTransPosOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "Target":
						instance.Target = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Returns a new option populated by the overload above. The generic T does not change
		// which type is created.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.NPC.RoleUseTransPosOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_RoleUseTransPosOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_RoleUseTransPosOptionArray() : base(typeof(GamePlayEvent.NPC.RoleUseTransPosOption[]), ES3UserType_GamePlayEvent_NPC_RoleUseTransPosOption.Instance)
		{
			Instance = this;
		}
	}
}
