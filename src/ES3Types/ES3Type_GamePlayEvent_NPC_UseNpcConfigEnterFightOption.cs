/*
 * Saves and loads GamePlayEvent.NPC.UseNpcConfigEnterFightOption with Easy Save 3, plus an array
 * serializer. Its stored state is just a Target and a _baseKey. Writes are keyed by name, and
 * reads switch on those names and skip anything else.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Target", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_NPC_UseNpcConfigEnterFightOption : ES3ObjectType
	{
		// Assigned by the constructor so the array type and other serializers can reach this one.
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_UseNpcConfigEnterFightOption() : base(typeof(GamePlayEvent.NPC.UseNpcConfigEnterFightOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.UseNpcConfigEnterFightOption)obj;
			
			writer.WriteProperty("Target", instance.Target, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		// Changes the object passed in rather than creating one; the parameterless ReadObject
		// below supplies a new instance.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.UseNpcConfigEnterFightOption)obj;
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
					// Skipping keeps the read aligned when saved data carries properties this type
					// does not know.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.NPC.UseNpcConfigEnterFightOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_UseNpcConfigEnterFightOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_UseNpcConfigEnterFightOptionArray() : base(typeof(GamePlayEvent.NPC.UseNpcConfigEnterFightOption[]), ES3UserType_GamePlayEvent_NPC_UseNpcConfigEnterFightOption.Instance)
		{
			Instance = this;
		}
	}
}
