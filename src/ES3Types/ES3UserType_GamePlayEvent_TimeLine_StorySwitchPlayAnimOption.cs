/*
 * Saves and loads a StorySwitchPlayAnimOption through Easy Save 3 as two string properties: the
 * animation name and the base key. ReadObject assigns each known name as it appears in the stored
 * data and skips the rest, so if a name appears twice, the last value wins. The parameterless
 * ReadObject creates the option and hands it to the filling overload. The array handler is built
 * around the static Instance that this constructor sets.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("AnimName", "_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_StorySwitchPlayAnimOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_StorySwitchPlayAnimOption() : base(typeof(GamePlayEvent.TimeLine.StorySwitchPlayAnimOption))
		{ 
			priority = 1;
            Instance = this;
        }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.TimeLine.StorySwitchPlayAnimOption)obj;
			
			writer.WriteProperty("AnimName", instance.AnimName, ES3Type_string.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TimeLine.StorySwitchPlayAnimOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "AnimName":
						instance.AnimName = reader.Read<System.String>(ES3Type_string.Instance);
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
			var instance = new GamePlayEvent.TimeLine.StorySwitchPlayAnimOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_TimeLine_StorySwitchPlayAnimOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// If the element handler has not been constructed yet, its Instance is still null, and
		/// that null is what reaches the base constructor.
		/// </summary>
		public ES3UserType_GamePlayEvent_TimeLine_StorySwitchPlayAnimOptionArray() : base(typeof(GamePlayEvent.TimeLine.StorySwitchPlayAnimOption[]), ES3UserType_GamePlayEvent_TimeLine_StorySwitchPlayAnimOption.Instance)
		{
			Instance = this;
		}
	}
}
