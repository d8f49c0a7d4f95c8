/*
 * Reads and writes GamePlayEvent.NPC.PlayAnimOption in Easy Save 3 form, covering six fields: the
 * Target_Role TargetData, AnimSpeed, the IsEndToDefault and IsUnBlock flags, SpriteAnimName and
 * _baseKey. WriteObject emits them in a fixed order. ReadObject accepts them in any order because
 * it dispatches on each stored name. The static Instance set in the constructor is what the array
 * type passes on as its element serializer.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target_Role", "AnimSpeed", "IsEndToDefault", "SpriteAnimName", "IsUnBlock", "_baseKey")]
	public class ES3UserType_GamePlayEvent_NPC_PlayAnimOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_NPC_PlayAnimOption() : base(typeof(GamePlayEvent.NPC.PlayAnimOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.PlayAnimOption)obj;
			
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("AnimSpeed", instance.AnimSpeed, ES3Type_float.Instance);
			writer.WriteProperty("IsEndToDefault", instance.IsEndToDefault, ES3Type_bool.Instance);
			// SpriteAnimName and _baseKey both use the string serializer but are kept apart by
			// their property names, so the reader assigns each to the right field.
			writer.WriteProperty("SpriteAnimName", instance.SpriteAnimName, ES3Type_string.Instance);
			writer.WriteProperty("IsUnBlock", instance.IsUnBlock, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.PlayAnimOption)obj;
			// reader.Properties yields one name per stored property. Before the loop moves on,
			// either a case must consume that property's value with a Read or the default branch
			// must Skip it.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "AnimSpeed":
						instance.AnimSpeed = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "IsEndToDefault":
						instance.IsEndToDefault = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SpriteAnimName":
						instance.SpriteAnimName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsUnBlock":
						instance.IsUnBlock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
			var instance = new GamePlayEvent.NPC.PlayAnimOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_PlayAnimOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_PlayAnimOptionArray() : base(typeof(GamePlayEvent.NPC.PlayAnimOption[]), ES3UserType_GamePlayEvent_NPC_PlayAnimOption.Instance)
		{
			Instance = this;
		}
	}
}
