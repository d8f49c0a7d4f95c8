/*
 * Easy Save 3 serializer for GamePlayEvent.TimeLine.ActiveUnitNodeOption, storing Target_Node as
 * TargetData, Index as an int, Active as a bool and _baseKey as a string. ReadObject<T>(reader)
 * creates the object, then the two-argument overload reads properties by name into it. An
 * ActiveUnitNodeOption[] serializer wraps this one for arrays.
 */
using UnityEngine;
using System;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target_Node","Index","Active","_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_ActiveUnitNodeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_ActiveUnitNodeOption() : base(typeof(GamePlayEvent.TimeLine.ActiveUnitNodeOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
        {
			var instance = (GamePlayEvent.TimeLine.ActiveUnitNodeOption)obj;
			
			writer.WriteProperty("Target_Node", instance.Target_Node, ES3UserType_GamePlayEvent_TargetData.Instance);
			// Index is stored as a 32-bit int via ES3Type_int, so the matching read must use Int32
			// as well.
			writer.WriteProperty("Index", instance.Index, ES3Type_int.Instance);
			writer.WriteProperty("Active", instance.Active, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
			var instance = (GamePlayEvent.TimeLine.ActiveUnitNodeOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Node":
						instance.Target_Node = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Index":
						instance.Index = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Active":
						instance.Active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Keys not handled here are passed over with Skip, which consumes their value
					// so the next property name lines up.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
        {
			var instance = new GamePlayEvent.TimeLine.ActiveUnitNodeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_TimeLine_ActiveUnitNodeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type's Instance is taken when this constructor runs, so the construction
		/// order of the two types matters.
		/// </summary>
		public ES3UserType_GamePlayEvent_TimeLine_ActiveUnitNodeOptionArray() : base(typeof(GamePlayEvent.TimeLine.ActiveUnitNodeOption[]), ES3UserType_GamePlayEvent_TimeLine_ActiveUnitNodeOption.Instance)
		{
			Instance = this;
		}
	}
}
