/*
 * Easy Save 3 serializer for GamePlayEvent.TimeLine.CameraFollowToNodeOption with three
 * properties: Target_Node via the TargetData serializer, and StatusKey and _baseKey as strings. On
 * load, properties are read by key into a freshly constructed object, and the companion array type
 * hands each element to this serializer.
 */
using UnityEngine;
using System;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target_Node","StatusKey","_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_CameraFollowToNodeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_CameraFollowToNodeOption() : base(typeof(GamePlayEvent.TimeLine.CameraFollowToNodeOption))
		{
			// Because the static is assigned here, the most recently constructed instance is the
			// one other serializers use.
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
        {
			var instance = (GamePlayEvent.TimeLine.CameraFollowToNodeOption)obj;
			
			// Nested TargetData goes through its own serializer, so its stored format is defined
			// there and not here.
			writer.WriteProperty("Target_Node", instance.Target_Node, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("StatusKey", instance.StatusKey, ES3Type_string.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
			var instance = (GamePlayEvent.TimeLine.CameraFollowToNodeOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Node":
						instance.Target_Node = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "StatusKey":
						instance.StatusKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skip discards the value of an unrecognised key so the loop can read the
						// next name.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
        {
			var instance = new GamePlayEvent.TimeLine.CameraFollowToNodeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_TimeLine_CameraFollowToNodeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Relies on the CameraFollowToNodeOption serializer's Instance already being set.
		/// </summary>
		public ES3UserType_GamePlayEvent_TimeLine_CameraFollowToNodeOptionArray() : base(typeof(GamePlayEvent.TimeLine.CameraFollowToNodeOption[]), ES3UserType_GamePlayEvent_TimeLine_CameraFollowToNodeOption.Instance)
		{
			Instance = this;
		}
	}
}
