/*
 * Saves and loads an UnBlockOptions through Easy Save 3. WriteObject writes the ConfigOpts list of
 * BaseOption, using the list handler from ES3TypeMgr, followed by the base key. ReadObject accepts
 * those two names plus Opts, a list of IOptionFunction, and skips any other name. The
 * parameterless ReadObject builds a new instance and fills it, and the array handler is created
 * from the static Instance.
 */
using System;
using UnityEngine;
using ES3Internal;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ConfigOpts", "_baseKey", "Opts")]
	public class ES3UserType_GamePlayEvent_TimeLine_UnBlockOptions : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_UnBlockOptions() : base(typeof(GamePlayEvent.TimeLine.UnBlockOptions))
		{ 
			priority = 1;
            Instance = this;
        }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.TimeLine.UnBlockOptions)obj;
			
			writer.WriteProperty("ConfigOpts", instance.ConfigOpts, ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TimeLine.UnBlockOptions)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ConfigOpts":
						instance.ConfigOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
                    case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Opts has no counterpart in WriteObject, so it is assigned only when the
					// stored data already contains that name; otherwise it keeps whatever the
					// constructor gave it.
					case "Opts":
						instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}

		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.TimeLine.UnBlockOptions();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_TimeLine_UnBlockOptionsArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_TimeLine_UnBlockOptionsArray() : base(typeof(GamePlayEvent.TimeLine.UnBlockOptions[]), ES3UserType_GamePlayEvent_TimeLine_UnBlockOptions.Instance)
		{
			Instance = this;
		}
	}
}
