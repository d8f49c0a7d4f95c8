/*
 * Saves and loads a ShowWhiteScreenOption through Easy Save 3: a float delay, a Unity Color and
 * the base key are written by name. They are read back by matching each stored name, and unknown
 * names are skipped. The parameterless ReadObject builds a new option with its default constructor
 * and fills it, so any property missing from the data keeps the constructor's value. The array
 * handler reuses the element handler from the static Instance.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("DelayTime", "ScreenColor", "_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_ShowWhiteScreenOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_ShowWhiteScreenOption() : base(typeof(GamePlayEvent.TimeLine.ShowWhiteScreenOption))
		{ 
			// Instance is set here so the array handler's constructor can pick this handler up.
			priority = 1;
            Instance = this;
        }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.TimeLine.ShowWhiteScreenOption)obj;
			
			writer.WriteProperty("DelayTime", instance.DelayTime, ES3Type_float.Instance);
			writer.WriteProperty("ScreenColor", instance.ScreenColor, ES3Type_Color.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TimeLine.ShowWhiteScreenOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "DelayTime":
						instance.DelayTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "ScreenColor":
						instance.ScreenColor = reader.Read<UnityEngine.Color>(ES3Type_Color.Instance);
						break;
                    case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skip consumes the value of a property this handler does not recognise, so
					// the remaining properties in the same object still load.
					default:
						reader.Skip();
						break;
				}
			}



		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.TimeLine.ShowWhiteScreenOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_TimeLine_ShowWhiteScreenOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_TimeLine_ShowWhiteScreenOptionArray() : base(typeof(GamePlayEvent.TimeLine.ShowWhiteScreenOption[]), ES3UserType_GamePlayEvent_TimeLine_ShowWhiteScreenOption.Instance)
		{
			Instance = this;
		}
	}
}
