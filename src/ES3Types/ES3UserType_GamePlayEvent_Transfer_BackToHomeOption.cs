/*
 * Saves and loads a BackToHomeOption through Easy Save 3, with the base key as its only property.
 * ReadObject assigns _baseKey when that name appears and skips any other. The parameterless
 * overload creates a new option and fills it the same way. The array handler takes the element
 * handler from the static Instance, which this constructor sets.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_baseKey")]
	public class ES3UserType_GamePlayEvent_Transfer_BackToHomeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Transfer_BackToHomeOption() : base(typeof(GamePlayEvent.Transfer.BackToHomeOption))
		{ 
			priority = 1;
            Instance = this;
        }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Transfer.BackToHomeOption)obj;
			
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Transfer.BackToHomeOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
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
			var instance = new GamePlayEvent.Transfer.BackToHomeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Transfer_BackToHomeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element handler's Instance is read once, here, so it is null if the element handler
		/// has not been constructed first.
		/// </summary>
		public ES3UserType_GamePlayEvent_Transfer_BackToHomeOptionArray() : base(typeof(GamePlayEvent.Transfer.BackToHomeOption[]), ES3UserType_GamePlayEvent_Transfer_BackToHomeOption.Instance)
		{
			Instance = this;
		}
	}
}
