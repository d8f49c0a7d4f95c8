/*
 * Serializes GamePlayEvent.TimeLine.SetDoorStateOption for Easy Save 3 by passing its two nested
 * objects to other user types. Target_Node goes through the TargetData type and Data through the
 * DoorRelationRecordData type, while _baseKey is a plain string. Read and write share the same
 * property names, and the array class wraps this element type.
 */
using UnityEngine;
using System;
using System.Linq;
using ES3Types;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target_Node","Data","_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_SetDoorStateOption : ES3ObjectType
	{
		/// <summary>
		/// Holds the last constructed instance and is null before that; the array type below reads
		/// it.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_SetDoorStateOption() : base(typeof(GamePlayEvent.TimeLine.SetDoorStateOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.TimeLine.SetDoorStateOption)obj;
			
			// Relies on the TargetData and DoorRelationRecordData types' static Instance fields
			// having been set by their constructors before any write.
			writer.WriteProperty("Target_Node", instance.Target_Node, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("Data", instance.Data, ES3UserType_DoorRelationRecordData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TimeLine.SetDoorStateOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Node":
						instance.Target_Node = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Data":
						// Replaces Data with the object the nested type reads, rather than filling
						// any Data already on the instance.
						instance.Data = reader.Read<DoorRelationRecordData>(ES3UserType_DoorRelationRecordData.Instance);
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
        
        /// <summary>
        /// 不重写此方法时OdinSerializer会有拆箱错误
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Built with the parameterless constructor, so that constructor's defaults survive for
            // any property the stream lacks.
            var instance = new GamePlayEvent.TimeLine.SetDoorStateOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_TimeLine_SetDoorStateOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_TimeLine_SetDoorStateOptionArray() : base(typeof(GamePlayEvent.TimeLine.SetDoorStateOption[]), ES3UserType_GamePlayEvent_TimeLine_SetDoorStateOption.Instance)
		{
			Instance = this;
		}
	}
}
