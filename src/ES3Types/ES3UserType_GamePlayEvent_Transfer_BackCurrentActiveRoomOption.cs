/*
 * Saves and loads a BackCurrentActiveRoomOption through Easy Save 3, storing only the base key.
 * Reading assigns _baseKey if it is present and skips every other stored name, so an object saved
 * with extra properties still loads. The parameterless ReadObject creates the option with its
 * default constructor and fills it, and the array handler is built from the static Instance.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_baseKey")]
	public class ES3UserType_GamePlayEvent_Transfer_BackCurrentActiveRoomOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Transfer_BackCurrentActiveRoomOption() : base(typeof(GamePlayEvent.Transfer.BackCurrentActiveRoomOption))
		{ 
			priority = 1;
            Instance = this;
        }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Transfer.BackCurrentActiveRoomOption)obj;
			
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Transfer.BackCurrentActiveRoomOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
                    // If the data has no _baseKey, the loop assigns nothing and the option keeps
                    // the value its constructor set.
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
			var instance = new GamePlayEvent.Transfer.BackCurrentActiveRoomOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Transfer_BackCurrentActiveRoomOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Transfer_BackCurrentActiveRoomOptionArray() : base(typeof(GamePlayEvent.Transfer.BackCurrentActiveRoomOption[]), ES3UserType_GamePlayEvent_Transfer_BackCurrentActiveRoomOption.Instance)
		{
			Instance = this;
		}
	}
}
