/*
 * Saves and loads a SwitchFirestPersonPanel through Easy Save 3 as an int Index, a float Time and
 * the base key, each written with the matching built-in ES3 handler. Reading walks the stored
 * property names, assigns the three it knows and skips any others. Properties absent from the data
 * keep whatever the default constructor set. The array handler takes the element handler from the
 * static Instance.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Index", "Time", "_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_SwitchFirestPersonPanel : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_SwitchFirestPersonPanel() : base(typeof(GamePlayEvent.TimeLine.SwitchFirestPersonPanel))
		{ 
			priority = 1;
            Instance = this;
        }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.TimeLine.SwitchFirestPersonPanel)obj;
			
			writer.WriteProperty("Index", instance.Index, ES3Type_int.Instance);
			writer.WriteProperty("Time", instance.Time, ES3Type_float.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TimeLine.SwitchFirestPersonPanel)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Index":
						// Each property is read with the same handler WriteObject used for it, so
						// the value is decoded as the same type it was encoded as.
						instance.Index = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Time":
						instance.Time = reader.Read<System.Single>(ES3Type_float.Instance);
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
		/// Returns a new instance instead of filling an existing one; the two-argument overload
		/// does the filling.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.TimeLine.SwitchFirestPersonPanel();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_TimeLine_SwitchFirestPersonPanelArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_TimeLine_SwitchFirestPersonPanelArray() : base(typeof(GamePlayEvent.TimeLine.SwitchFirestPersonPanel[]), ES3UserType_GamePlayEvent_TimeLine_SwitchFirestPersonPanel.Instance)
		{
			Instance = this;
		}
	}
}
