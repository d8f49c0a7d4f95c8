/*
 * Saves and restores GamePlayEvent.CallbackOption objects through ES3, storing only its _baseKey
 * string. Reading walks the saved names, assigns _baseKey when it appears and skips everything
 * else. The one-argument ReadObject builds a default object and fills it. The array type reuses
 * the element type's static Instance.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("_baseKey")]
	public class ES3UserType_GamePlayEvent_CallbackOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_CallbackOption() : base(typeof(GamePlayEvent.CallbackOption))
		{ 
			Instance = this;
			priority = 1;
		}

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.CallbackOption)obj;
			
			// _baseKey is the only property this serializer writes.
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.CallbackOption)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Any other name is skipped, so its value is consumed and the reader stays in
					// step.
					default:
						reader.Skip();
						break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.CallbackOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_CallbackOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes ES3UserType_GamePlayEvent_CallbackOption.Instance, which stays null until that
		/// type is constructed.
		/// </summary>
		public ES3UserType_GamePlayEvent_CallbackOptionArray() : base(typeof(GamePlayEvent.CallbackOption[]), ES3UserType_GamePlayEvent_CallbackOption.Instance)
		{
			Instance = this;
		}
	}
}
