/*
 * Lets Easy Save 3 store GamePlayEvent.TimeLine.SetVolumeEffectOption as an enum Type, a float
 * Duration and a string _baseKey. It rebuilds the object by matching each stored name to a field.
 * The array type reuses the element type's Instance for its items.
 */
using UnityEngine;
using System;
using System.Linq;
using ES3Types;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Type","Duration","_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_SetVolumeEffectOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_SetVolumeEffectOption() : base(typeof(GamePlayEvent.TimeLine.SetVolumeEffectOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.TimeLine.SetVolumeEffectOption)obj;
			
			// Type is written through the shared enum type rather than one specific to
			// EVolumeEffectType; on read, the generic argument EVolumeEffectType tells the reader
			// which enum to produce.
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("Duration", instance.Duration, ES3Type_float.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TimeLine.SetVolumeEffectOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Type":
						instance.Type = reader.Read<EVolumeEffectType>(ES3Type_enum.Instance);
						break;
					case "Duration":
						instance.Duration = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unknown names are passed over with Skip so one unexpected property does
						// not stop the remaining fields from loading.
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
            // Fresh object each call; a save lacking Duration leaves Duration at whatever the
            // constructor set.
            var instance = new GamePlayEvent.TimeLine.SetVolumeEffectOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_TimeLine_SetVolumeEffectOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element Instance once, at construction; a null there becomes this array type's
		/// element type.
		/// </summary>
		public ES3UserType_GamePlayEvent_TimeLine_SetVolumeEffectOptionArray() : base(typeof(GamePlayEvent.TimeLine.SetVolumeEffectOption[]), ES3UserType_GamePlayEvent_TimeLine_SetVolumeEffectOption.Instance)
		{
			Instance = this;
		}
	}
}
