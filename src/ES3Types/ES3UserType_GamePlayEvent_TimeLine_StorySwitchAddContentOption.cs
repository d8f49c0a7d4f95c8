/*
 * Saves and loads a StorySwitchAddContentOption through Easy Save 3. WriteObject writes a bool, an
 * AudioClipData through its own user-type handler, a list of BaseStoryData and the base key.
 * ReadObject matches each stored property name against the same four and skips anything else. Data
 * is written and read with ES3UserType_AudioClipData.Instance, so that handler must already be
 * constructed when this one runs. The array type wraps the element handler held in the static
 * Instance.
 */
using System;
using UnityEngine;
using ES3Internal;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsNoBackRoomBgm", "Data", "Nodes", "_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_StorySwitchAddContentOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_StorySwitchAddContentOption() : base(typeof(GamePlayEvent.TimeLine.StorySwitchAddContentOption))
		{ 
			priority = 1;
            Instance = this;
        }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.TimeLine.StorySwitchAddContentOption)obj;
			
			writer.WriteProperty("IsNoBackRoomBgm", instance.IsNoBackRoomBgm, ES3Type_bool.Instance);
			writer.WriteProperty("Data", instance.Data, ES3UserType_AudioClipData.Instance);
			// The list handler is looked up from ES3TypeMgr by the closed list type on every
			// write.
			writer.WriteProperty("Nodes", instance.Nodes, ES3TypeMgr.GetES3Type(typeof(List<global::BaseStoryData>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TimeLine.StorySwitchAddContentOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsNoBackRoomBgm":
						instance.IsNoBackRoomBgm = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Data":
						instance.Data = reader.Read<global::AudioClipData>(ES3UserType_AudioClipData.Instance);
						break;
					case "Nodes":
						// On read, the reader resolves the list handler from the generic argument,
						// while the write side passes the handler explicitly.
						instance.Nodes = reader.Read<System.Collections.Generic.List<global::BaseStoryData>>();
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
			var instance = new GamePlayEvent.TimeLine.StorySwitchAddContentOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_TimeLine_StorySwitchAddContentOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_TimeLine_StorySwitchAddContentOptionArray() : base(typeof(GamePlayEvent.TimeLine.StorySwitchAddContentOption[]), ES3UserType_GamePlayEvent_TimeLine_StorySwitchAddContentOption.Instance)
		{
			Instance = this;
		}
	}
}
