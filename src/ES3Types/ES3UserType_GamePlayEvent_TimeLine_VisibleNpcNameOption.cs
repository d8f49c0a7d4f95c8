/*
 * Saves and loads a VisibleNpcNameOption through Easy Save 3: a TargetData written through the
 * ES3UserType_GamePlayEvent_TargetData handler, a visibility flag and the base key. ReadObject
 * matches stored names against these three and skips others, so the property order in the data
 * does not matter. The TargetData handler's static Instance is read on every write and read, so
 * that handler must be constructed before this one is used. The array handler likewise depends on
 * this class's Instance.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target_Role", "IsVisible", "_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_VisibleNpcNameOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_VisibleNpcNameOption() : base(typeof(GamePlayEvent.TimeLine.VisibleNpcNameOption))
		{ 
			priority = 1;
            Instance = this;
        }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// This is a direct cast, so an object of any other type makes it throw
			// InvalidCastException.
			var instance = (GamePlayEvent.TimeLine.VisibleNpcNameOption)obj;
			
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("IsVisible", instance.IsVisible, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TimeLine.VisibleNpcNameOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Role":
						// The generic argument and the TargetData handler together decide how the
						// nested object is rebuilt; it is assigned whole, replacing any existing
						// Target_Role.
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "IsVisible":
						instance.IsVisible = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
			var instance = new GamePlayEvent.TimeLine.VisibleNpcNameOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_TimeLine_VisibleNpcNameOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_TimeLine_VisibleNpcNameOptionArray() : base(typeof(GamePlayEvent.TimeLine.VisibleNpcNameOption[]), ES3UserType_GamePlayEvent_TimeLine_VisibleNpcNameOption.Instance)
		{
			Instance = this;
		}
	}
}
