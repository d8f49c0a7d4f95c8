/*
 * Maps GamePlayEvent.TimeLine.ShowStorySwitchOption to Easy Save 3 data: an AudioClipData object,
 * the IsNoBackRoomBgm flag, a list of BaseStoryData nodes and _baseKey. The node list's type is
 * looked up through the type manager on write and left to the reader on load, while the other
 * fields use fixed type instances. Names are matched in any order and unknown ones skipped; the
 * array type builds on this type's Instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using ES3Types;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Data","IsNoBackRoomBgm","Nodes","_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_ShowStorySwitchOption : ES3ObjectType
	{
		/// <summary>
		/// Null before the constructor runs; the array class copies whatever it holds at that time.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_ShowStorySwitchOption() : base(typeof(GamePlayEvent.TimeLine.ShowStorySwitchOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.TimeLine.ShowStorySwitchOption)obj;
			
			writer.WriteProperty("Data", instance.Data, ES3UserType_AudioClipData.Instance);
			writer.WriteProperty("IsNoBackRoomBgm", instance.IsNoBackRoomBgm, ES3Type_bool.Instance);
            // ES3TypeMgr.GetES3Type resolves the List<BaseStoryData> type on each write rather
            // than caching it.
            writer.WriteProperty("Nodes", instance.Nodes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseStoryData>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TimeLine.ShowStorySwitchOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Data":
						instance.Data = reader.Read<AudioClipData>(ES3UserType_AudioClipData.Instance);
						break;
					case "IsNoBackRoomBgm":
						instance.IsNoBackRoomBgm = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
                    case "Nodes":
                        // No ES3Type is given, so the reader resolves the list type itself; the
                        // loaded list replaces the one on the instance.
                        instance.Nodes = reader.Read<System.Collections.Generic.List<BaseStoryData>>();
                        break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						// Skip consumes the value of an unknown property so the loop stays aligned
						// with the next name.
						break;
				}
			}
		}
        
        /// <summary>
        /// 不重写此方法时OdinSerializer会有拆箱错误
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.TimeLine.ShowStorySwitchOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_TimeLine_ShowStorySwitchOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element Instance is read once here; build the element type first, or this array type
		/// gets null.
		/// </summary>
		public ES3UserType_GamePlayEvent_TimeLine_ShowStorySwitchOptionArray() : base(typeof(GamePlayEvent.TimeLine.ShowStorySwitchOption[]), ES3UserType_GamePlayEvent_TimeLine_ShowStorySwitchOption.Instance)
		{
			Instance = this;
		}
	}
}
