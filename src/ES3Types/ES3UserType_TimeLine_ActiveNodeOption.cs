/*
 * Saves and restores GamePlayEvent.TimeLine.ActiveNodeOption through Easy Save 3. WriteObject
 * writes four named properties, each with its own ES3Type, and ReadObject matches stored keys back
 * to fields, so the order in the save doesn't matter. The parameterless ReadObject builds a new
 * instance and fills it through the other overload, and the Array type reuses this serializer for
 * each element.
 */
using UnityEngine;
using System;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target_Node","IsActive","IsBlock","_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_ActiveNodeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_ActiveNodeOption() : base(typeof(GamePlayEvent.TimeLine.ActiveNodeOption))
		{
			// Instance stays null until this constructor runs, and the array serializer and any
			// type that nests this one read it from here.
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
        {
			var instance = (GamePlayEvent.TimeLine.ActiveNodeOption)obj;
			
			writer.WriteProperty("Target_Node", instance.Target_Node, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("IsActive", instance.IsActive, ES3Type_bool.Instance);
			writer.WriteProperty("IsBlock", instance.IsBlock, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
			var instance = (GamePlayEvent.TimeLine.ActiveNodeOption)obj;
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
					// A stored key with no matching case is skipped so the reader moves on to the
					// next property, and that field keeps its default.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
        {
			var instance = new GamePlayEvent.TimeLine.ActiveNodeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_TimeLine_ActiveNodeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is read at this point, so if the ActiveNodeOption type
		/// hasn't been built yet, the array gets null.
		/// </summary>
		public ES3UserType_GamePlayEvent_TimeLine_ActiveNodeOptionArray() : base(typeof(GamePlayEvent.TimeLine.ActiveNodeOption[]), ES3UserType_GamePlayEvent_TimeLine_ActiveNodeOption.Instance)
		{
			Instance = this;
		}
	}
}
