/*
 * Saves and loads GamePlayEvent.TimeLine.ShowFirestPersonPanel with Easy Save 3, storing a
 * GameObject reference, a path string, a mute flag and _baseKey. Unlike the value fields, the
 * GameObject is written by reference and read back through the GameObject type. An array type
 * wraps this element type.
 */
using UnityEngine;
using System;
using System.Linq;
using ES3Types;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("FirstPersonElement","FirstPersonPath","IsMute","_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_ShowFirestPersonPanel : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_ShowFirestPersonPanel() : base(typeof(GamePlayEvent.TimeLine.ShowFirestPersonPanel))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.TimeLine.ShowFirestPersonPanel)obj;
			
			// WritePropertyByRef stores a reference to the GameObject rather than its contents;
			// ES3Type_GameObject turns it back into an object on read.
			writer.WritePropertyByRef("FirstPersonElement", instance.FirstPersonElement);
			// FirstPersonPath is saved separately from the reference, and nothing here keeps the
			// two in agreement.
			writer.WriteProperty("FirstPersonPath", instance.FirstPersonPath, ES3Type_string.Instance);
			writer.WriteProperty("IsMute", instance.IsMute, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TimeLine.ShowFirestPersonPanel)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "FirstPersonElement":
						instance.FirstPersonElement = reader.Read<UnityEngine.GameObject>(ES3Type_GameObject.Instance);
						break;
					case "FirstPersonPath":
						instance.FirstPersonPath = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsMute":
						instance.IsMute = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						// Unknown names are skipped so the other three fields still load.
						break;
				}
			}
		}
        
        /// <summary>
        /// 不重写此方法时OdinSerializer会有拆箱错误
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            // New instance with constructor defaults for anything missing from the stream.
            var instance = new GamePlayEvent.TimeLine.ShowFirestPersonPanel();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_TimeLine_ShowFirestPersonPanelArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_TimeLine_ShowFirestPersonPanelArray() : base(typeof(GamePlayEvent.TimeLine.ShowFirestPersonPanel[]), ES3UserType_GamePlayEvent_TimeLine_ShowFirestPersonPanel.Instance)
		{
			Instance = this;
		}
	}
}
