/*
 * Saves and restores GamePlayEvent.Battle.ConvertToBattleSkillOption objects through ES3: a
 * UseToHero flag, a List of BattleSkillEvent.BattleSkillBaseOption, and _baseKey. WriteObject
 * stores each under its name. The two-argument ReadObject reads them back by name in any order and
 * skips unknown names. The one-argument overload builds a default object and fills it. The array
 * type reuses the element type's static Instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("UseToHero","List","_baseKey")]
	public class ES3UserType_GamePlayEvent_Battle_ConvertToBattleSkillOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Battle_ConvertToBattleSkillOption() : base(typeof(GamePlayEvent.Battle.ConvertToBattleSkillOption))
		{ 
			Instance = this;
			priority = 1;
		}

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.Battle.ConvertToBattleSkillOption)obj;
			
			writer.WriteProperty("UseToHero", instance.UseToHero, ES3Type_bool.Instance);
			// The serializer for List<BattleSkillBaseOption> is fetched from ES3TypeMgr by type on
			// each write. The list's declared element type is the base option class.
			writer.WriteProperty("List", instance.List, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.Battle.ConvertToBattleSkillOption)obj;
            // A property missing from the data leaves the matching field as it already was on the
            // object passed in.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "UseToHero":
						instance.UseToHero = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "List":
						// No serializer is passed here, so the reader resolves one from the
						// List<BattleSkillBaseOption> type argument, the same list type used when
						// writing.
						instance.List = reader.Read<System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skip discards the value of an unrecognised property so that reading
						// continues at the next name.
						reader.Skip();
						break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.Battle.ConvertToBattleSkillOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_Battle_ConvertToBattleSkillOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes the element type's Instance, which is null until
		/// ES3UserType_GamePlayEvent_Battle_ConvertToBattleSkillOption has been constructed.
		/// </summary>
		public ES3UserType_GamePlayEvent_Battle_ConvertToBattleSkillOptionArray() : base(typeof(GamePlayEvent.Battle.ConvertToBattleSkillOption[]), ES3UserType_GamePlayEvent_Battle_ConvertToBattleSkillOption.Instance)
		{
			Instance = this;
		}
	}
}
