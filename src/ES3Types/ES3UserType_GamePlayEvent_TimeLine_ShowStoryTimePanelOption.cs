/*
 * Saves and loads a ShowStoryTimePanelOption through Easy Save 3 as a named-property object, and
 * provides an array handler built on top of it. WriteObject writes four properties by name.
 * ReadObject walks whatever property names the stored data holds, assigns the ones it knows and
 * skips the rest, so the order of properties in the data does not matter. The parameterless
 * ReadObject creates a new option and fills it through the other overload. The array type takes
 * the element handler from the static Instance, so the element handler has to be constructed
 * first.
 */
using System;
using UnityEngine;
using ES3Internal;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsNoBackRoomBgm", "MutiDescList", "ConfigOptions", "_baseKey", "Options")]
	public class ES3UserType_GamePlayEvent_TimeLine_ShowStoryTimePanelOption : ES3ObjectType
	{
		/// <summary>
		/// Set by the constructor and read by the array type's constructor; it stays null until an
		/// instance of this handler has been created.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_ShowStoryTimePanelOption() : base(typeof(GamePlayEvent.TimeLine.ShowStoryTimePanelOption))
		{ 
			priority = 1;
            Instance = this;
        }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.TimeLine.ShowStoryTimePanelOption)obj;
			
			writer.WriteProperty("IsNoBackRoomBgm", instance.IsNoBackRoomBgm, ES3Type_bool.Instance);
			// List fields get their handler from ES3TypeMgr, looked up by the closed list type,
			// rather than from a static Instance.
			writer.WriteProperty("MutiDescList", instance.MutiDescList, ES3TypeMgr.GetES3Type(typeof(List<global::MutiStoryTimeInfoData>)));
			writer.WriteProperty("ConfigOptions", instance.ConfigOptions, ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TimeLine.ShowStoryTimePanelOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsNoBackRoomBgm":
						instance.IsNoBackRoomBgm = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "MutiDescList":
						instance.MutiDescList = reader.Read<System.Collections.Generic.List<global::MutiStoryTimeInfoData>>();
						break;
					case "ConfigOptions":
						instance.ConfigOptions = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
                    case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Options is accepted on read, but WriteObject does not write it, so it is
					// assigned only when the stored data contains that name.
					case "Options":
						instance.Options = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}

		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.TimeLine.ShowStoryTimePanelOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_TimeLine_ShowStoryTimePanelOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_TimeLine_ShowStoryTimePanelOptionArray() : base(typeof(GamePlayEvent.TimeLine.ShowStoryTimePanelOption[]), ES3UserType_GamePlayEvent_TimeLine_ShowStoryTimePanelOption.Instance)
		{
			Instance = this;
		}
	}
}
