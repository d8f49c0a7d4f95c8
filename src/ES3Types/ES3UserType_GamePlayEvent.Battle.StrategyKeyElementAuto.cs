/*
 * Saves and restores GamePlayEvent.Battle.SetAIStrategyKeyOption.StrategyKeyElement, the element
 * type of SetAIStrategyKeyOption.BindingElements, through ES3. It has only two properties,
 * StrategyKey and CharacterIds, and unlike the option types it has no _baseKey. WriteObject stores
 * both by name. ReadObject assigns them by name in any order and skips anything else. The
 * one-argument overload builds a default element and fills it. The array type reuses the static
 * Instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("StrategyKey","CharacterIds")]
	public class ES3UserType_GamePlayEvent_Battle_StrategyKeyElement : ES3ObjectType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The handled type is the nested StrategyKeyElement, even though this class name leaves
		/// out the enclosing SetAIStrategyKeyOption.
		/// </summary>
		public ES3UserType_GamePlayEvent_Battle_StrategyKeyElement() : base(typeof(GamePlayEvent.Battle.SetAIStrategyKeyOption.StrategyKeyElement))
		{ 
			Instance = this;
			priority = 1;
		}

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.Battle.SetAIStrategyKeyOption.StrategyKeyElement)obj;
			
			writer.WriteProperty("StrategyKey", instance.StrategyKey, ES3Type_string.Instance);
			// CharacterIds is a List<int> whose serializer is looked up through ES3TypeMgr on each
			// write.
			writer.WriteProperty("CharacterIds", instance.CharacterIds, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.Battle.SetAIStrategyKeyOption.StrategyKeyElement)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "StrategyKey":
						instance.StrategyKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "CharacterIds":
						// No serializer is passed here, so the reader resolves one from the
						// List<int> type argument.
						instance.CharacterIds = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					default:
						// An unrecognised property's value is skipped so reading continues at the
						// following name.
						reader.Skip();
						break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.Battle.SetAIStrategyKeyOption.StrategyKeyElement();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_Battle_StrategyKeyElementArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Requires ES3UserType_GamePlayEvent_Battle_StrategyKeyElement to have been constructed,
		/// since its Instance becomes the element serializer.
		/// </summary>
		public ES3UserType_GamePlayEvent_Battle_StrategyKeyElementArray() : base(typeof(GamePlayEvent.Battle.SetAIStrategyKeyOption.StrategyKeyElement[]), ES3UserType_GamePlayEvent_Battle_StrategyKeyElement.Instance)
		{
			Instance = this;
		}
	}
}
