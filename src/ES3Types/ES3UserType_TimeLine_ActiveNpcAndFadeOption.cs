/*
 * Maps GamePlayEvent.TimeLine.ActiveNpcAndFadeOption to and from Easy Save 3 data using the keys
 * Target_Node, IsActive, IsBlock and _baseKey, the same set the ActiveNodeOption serializer uses.
 * Writing pairs each value with its ES3Type. Reading walks the stored keys and assigns whichever
 * ones appear, leaving absent fields at their constructor values.
 */
using UnityEngine;
using System;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target_Node","IsActive","IsBlock","_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_ActiveNpcAndFadeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_ActiveNpcAndFadeOption() : base(typeof(GamePlayEvent.TimeLine.ActiveNpcAndFadeOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
        {
			var instance = (GamePlayEvent.TimeLine.ActiveNpcAndFadeOption)obj;
			
			// Target_Node is written through the TargetData serializer, whose Instance must
			// already exist when this runs.
			writer.WriteProperty("Target_Node", instance.Target_Node, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("IsActive", instance.IsActive, ES3Type_bool.Instance);
			writer.WriteProperty("IsBlock", instance.IsBlock, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
			var instance = (GamePlayEvent.TimeLine.ActiveNpcAndFadeOption)obj;
			// Keys come in whatever order the save holds them, and a key that appears twice
			// overwrites the earlier value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Node":
						instance.Target_Node = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "IsActive":
						instance.IsActive = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsBlock":
						instance.IsBlock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
			var instance = new GamePlayEvent.TimeLine.ActiveNpcAndFadeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_TimeLine_ActiveNpcAndFadeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built from the element serializer's current Instance, so it depends on the
		/// ActiveNpcAndFadeOption type having been constructed earlier.
		/// </summary>
		public ES3UserType_GamePlayEvent_TimeLine_ActiveNpcAndFadeOptionArray() : base(typeof(GamePlayEvent.TimeLine.ActiveNpcAndFadeOption[]), ES3UserType_GamePlayEvent_TimeLine_ActiveNpcAndFadeOption.Instance)
		{
			Instance = this;
		}
	}
}
