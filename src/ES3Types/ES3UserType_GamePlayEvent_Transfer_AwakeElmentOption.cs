/*
 * Saves and loads an AwakeElmentOption through Easy Save 3: a TargetData under Target_Role,
 * written with the TargetData user-type handler, and the base key. ReadObject matches stored names
 * against those two and skips the rest, so unknown properties do not interrupt loading. The
 * parameterless ReadObject builds a new option and fills it. The array handler depends on this
 * class's static Instance.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target_Role", "_baseKey")]
	public class ES3UserType_GamePlayEvent_Transfer_AwakeElmentOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Transfer_AwakeElmentOption() : base(typeof(GamePlayEvent.Transfer.AwakeElmentOption))
		{ 
			priority = 1;
            Instance = this;
        }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Transfer.AwakeElmentOption)obj;
			
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Transfer.AwakeElmentOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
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
			var instance = new GamePlayEvent.Transfer.AwakeElmentOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Transfer_AwakeElmentOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element handler's Instance is captured when this constructor runs; if this runs
		/// before the element handler is constructed, null is passed.
		/// </summary>
		public ES3UserType_GamePlayEvent_Transfer_AwakeElmentOptionArray() : base(typeof(GamePlayEvent.Transfer.AwakeElmentOption[]), ES3UserType_GamePlayEvent_Transfer_AwakeElmentOption.Instance)
		{
			Instance = this;
		}
	}
}
