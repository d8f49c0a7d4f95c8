/*
 * Converts GamePlayEvent.NPC.PlayAnimtorOption to and from Easy Save 3 data using three named
 * properties: Target_Role as TargetData, AnimName as a string, and _baseKey. Loading a fresh value
 * constructs the object, then reuses the same name-based assignment that fills an existing one.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target_Role", "AnimName", "_baseKey")]
	public class ES3UserType_GamePlayEvent_NPC_PlayAnimtorOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_NPC_PlayAnimtorOption() : base(typeof(GamePlayEvent.NPC.PlayAnimtorOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.PlayAnimtorOption)obj;
			
			// The TargetData serializer is taken from its static Instance at the moment of
			// writing, so that serializer must already be constructed when this object is saved.
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("AnimName", instance.AnimName, ES3Type_string.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.PlayAnimtorOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "AnimName":
						instance.AnimName = reader.Read<System.String>(ES3Type_string.Instance);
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

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.NPC.PlayAnimtorOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_PlayAnimtorOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is read from
		/// ES3UserType_GamePlayEvent_NPC_PlayAnimtorOption.Instance when this constructor runs, so
		/// the element type has to be created first.
		/// </summary>
		public ES3UserType_GamePlayEvent_NPC_PlayAnimtorOptionArray() : base(typeof(GamePlayEvent.NPC.PlayAnimtorOption[]), ES3UserType_GamePlayEvent_NPC_PlayAnimtorOption.Instance)
		{
			Instance = this;
		}
	}
}
