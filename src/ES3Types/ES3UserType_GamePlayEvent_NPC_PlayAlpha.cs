/*
 * Gives Easy Save 3 a serializer for GamePlayEvent.NPC.PlayAlpha. The Target TargetData, the Alpha
 * and Duartion floats, and _baseKey are written as named properties and restored by name. The
 * one-argument ReadObject constructs a new PlayAlpha and delegates field assignment to the
 * two-argument overload. The array type wraps the static Instance set in the constructor.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target", "Alpha", "Duartion", "_baseKey")]
	public class ES3UserType_GamePlayEvent_NPC_PlayAlpha : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_NPC_PlayAlpha() : base(typeof(GamePlayEvent.NPC.PlayAlpha))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.PlayAlpha)obj;
			
			writer.WriteProperty("Target", instance.Target, ES3UserType_GamePlayEvent_TargetData.Instance);
			// Alpha and Duartion both use the float serializer, so values round-trip as
			// System.Single. For example, 0.5 is written and read back as 0.5.
			writer.WriteProperty("Alpha", instance.Alpha, ES3Type_float.Instance);
			writer.WriteProperty("Duartion", instance.Duartion, ES3Type_float.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.PlayAlpha)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target":
						instance.Target = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Alpha":
						instance.Alpha = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "Duartion":
						instance.Duartion = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// An unrecognised stored name, for example one left by a field that no longer
					// has a case here, is passed to reader.Skip. This lets the following
					// properties still be read correctly.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.NPC.PlayAlpha();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_PlayAlphaArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_PlayAlphaArray() : base(typeof(GamePlayEvent.NPC.PlayAlpha[]), ES3UserType_GamePlayEvent_NPC_PlayAlpha.Instance)
		{
			Instance = this;
		}
	}
}
