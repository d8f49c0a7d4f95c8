/*
 * Writes and reads GamePlayEvent.TimeLine.CameraFollowToNpcOption for Easy Save 3, storing
 * Target_Role as TargetData, IsShowHead as a bool and _baseKey as a string. Reading loops over the
 * stored property names and assigns each known one, so a save that lacks a key still loads, with
 * that field at its default.
 */
using UnityEngine;
using System;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target_Role","IsShowHead","_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_CameraFollowToNpcOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_CameraFollowToNpcOption() : base(typeof(GamePlayEvent.TimeLine.CameraFollowToNpcOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
        {
			var instance = (GamePlayEvent.TimeLine.CameraFollowToNpcOption)obj;
			
			// Target_Role shares the TargetData serializer used for the Target_Node fields in the
			// other types here.
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("IsShowHead", instance.IsShowHead, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
			var instance = (GamePlayEvent.TimeLine.CameraFollowToNpcOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "IsShowHead":
						instance.IsShowHead = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Any other key is skipped and the load goes on.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
        {
			// The object is created before any property is read, so every field starts at its
			// constructor value.
			var instance = new GamePlayEvent.TimeLine.CameraFollowToNpcOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_TimeLine_CameraFollowToNpcOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is taken from CameraFollowToNpcOption's Instance at construction
		/// time, so that type must be built first.
		/// </summary>
		public ES3UserType_GamePlayEvent_TimeLine_CameraFollowToNpcOptionArray() : base(typeof(GamePlayEvent.TimeLine.CameraFollowToNpcOption[]), ES3UserType_GamePlayEvent_TimeLine_CameraFollowToNpcOption.Instance)
		{
			Instance = this;
		}
	}
}
