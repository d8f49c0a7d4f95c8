/*
 * Saves and restores GamePlayEvent.Battle.SetAIStrategyKeyOption objects through ES3. It writes
 * the UseSameKey flag, the StrategyKey string, a BindingElements list of nested StrategyKeyElement
 * values, and _baseKey. ReadObject assigns each recognised name as it comes and skips the others.
 * The one-argument overload constructs a default object and fills it. The StrategyKeyElement
 * serializer elsewhere in this document covers that element's StrategyKey and CharacterIds. The
 * array type reuses this type's static Instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("UseSameKey","StrategyKey","BindingElements","_baseKey")]
	public class ES3UserType_GamePlayEvent_Battle_SetAIStrategyKeyOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Battle_SetAIStrategyKeyOption() : base(typeof(GamePlayEvent.Battle.SetAIStrategyKeyOption))
		{ 
			Instance = this;
			priority = 1;
		}

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.Battle.SetAIStrategyKeyOption)obj;
			
			writer.WriteProperty("UseSameKey", instance.UseSameKey, ES3Type_bool.Instance);
			writer.WriteProperty("StrategyKey", instance.StrategyKey, ES3Type_string.Instance);
			// The list of nested StrategyKeyElement values gets its serializer from ES3TypeMgr by
			// type at write time.
			writer.WriteProperty("BindingElements", instance.BindingElements, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.Battle.SetAIStrategyKeyOption.StrategyKeyElement>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.Battle.SetAIStrategyKeyOption)obj;
            // Order-independent: the switch matches each saved name. A field whose name never
            // appears is not reassigned.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "UseSameKey":
						instance.UseSameKey = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "StrategyKey":
						instance.StrategyKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "BindingElements":
						// The reader resolves the list serializer from the type argument, matching
						// the list type used in WriteObject.
						instance.BindingElements = reader.Read<System.Collections.Generic.List<GamePlayEvent.Battle.SetAIStrategyKeyOption.StrategyKeyElement>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skip consumes an unrecognised property's value so the next name lines
						// up.
						reader.Skip();
						break;
                }
            }
        }

        /// <summary>
        /// A new object from the parameterless constructor is filled by the two-argument overload,
        /// so absent fields keep their defaults.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.Battle.SetAIStrategyKeyOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_Battle_SetAIStrategyKeyOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Requires ES3UserType_GamePlayEvent_Battle_SetAIStrategyKeyOption to be constructed
		/// first, since its Instance is passed in here.
		/// </summary>
		public ES3UserType_GamePlayEvent_Battle_SetAIStrategyKeyOptionArray() : base(typeof(GamePlayEvent.Battle.SetAIStrategyKeyOption[]), ES3UserType_GamePlayEvent_Battle_SetAIStrategyKeyOption.Instance)
		{
			Instance = this;
		}
	}
}
