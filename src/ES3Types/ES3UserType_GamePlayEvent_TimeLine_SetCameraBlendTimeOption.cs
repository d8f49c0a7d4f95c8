/*
 * Saves and loads GamePlayEvent.TimeLine.SetCameraBlendTimeOption through Easy Save 3 as two named
 * properties, the float SwitchTime and the string _baseKey, plus an array type that wraps the
 * element type. Reading is name-driven: each property name in the stream picks a field to fill, so
 * the order of fields in the file does not matter.
 */
using UnityEngine;
using System;
using System.Linq;
using ES3Types;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SwitchTime","_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_SetCameraBlendTimeOption : ES3ObjectType
	{
		/// <summary>
		/// Null until the constructor runs; the array type's constructor reads it, so this class
		/// has to be built before the array class.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_SetCameraBlendTimeOption() : base(typeof(GamePlayEvent.TimeLine.SetCameraBlendTimeOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.TimeLine.SetCameraBlendTimeOption)obj;
			
			writer.WriteProperty("SwitchTime", instance.SwitchTime, ES3Type_float.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TimeLine.SetCameraBlendTimeOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SwitchTime":
						instance.SwitchTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skipping keeps the stream position aligned with the next property when a
						// name is not one of the two known here.
						reader.Skip();
						break;
				}
			}
		}
        
        /// <summary>
        /// 不重写此方法时OdinSerializer会有拆箱错误
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new instance every call, filled by the overload above; fields missing from the
            // stream keep their constructor values.
            var instance = new GamePlayEvent.TimeLine.SetCameraBlendTimeOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_TimeLine_SetCameraBlendTimeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_TimeLine_SetCameraBlendTimeOptionArray() : base(typeof(GamePlayEvent.TimeLine.SetCameraBlendTimeOption[]), ES3UserType_GamePlayEvent_TimeLine_SetCameraBlendTimeOption.Instance)
		{
			Instance = this;
		}
	}
}
