/*
 * Saves and restores GamePlayEvent.Battle.BuffChangeInBattle objects through ES3. It writes
 * TargetType, SpecificCharacters, ChangeType, BuffId and _baseKey by name, and reads them back in
 * any order into an object. Names it does not recognise are skipped. Reading a new object means
 * constructing a default instance and filling it through the two-argument ReadObject. The array
 * type reuses the element type's static Instance, which the element constructor sets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("TargetType","SpecificCharacters","ChangeType","BuffId","_baseKey")]
	public class ES3UserType_GamePlayEvent_Battle_BuffChangeInBattle : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Battle_BuffChangeInBattle() : base(typeof(GamePlayEvent.Battle.BuffChangeInBattle))
		{ 
			Instance = this;
			priority = 1;
		}

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.Battle.BuffChangeInBattle)obj;
			
			// One shared ES3Type_enum handles every enum field. The declared type of the value
			// tells it which enum is involved.
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			// The List<int> serializer is looked up by type through ES3TypeMgr on each write,
			// instead of being held in a static field.
			writer.WriteProperty("SpecificCharacters", instance.SpecificCharacters, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.Battle.BuffChangeInBattle)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "TargetType":
						// The generic argument, ETargetType, tells the shared enum serializer
						// which enum to return.
						instance.TargetType = reader.Read<GamePlayEvent.Battle.BuffChangeInBattle.ETargetType>(ES3Type_enum.Instance);
						break;
					case "SpecificCharacters":
						// No serializer is passed here, so the reader resolves one from the
						// List<int> type argument.
						instance.SpecificCharacters = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "ChangeType":
						// ChangeType is a MOD.EAddChangeMode, a different enum from TargetType,
						// read through the same enum serializer.
						instance.ChangeType = reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
						break;
					case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skipping the unrecognised property's value keeps the reader aligned on
						// the next property name.
						reader.Skip();
						break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.Battle.BuffChangeInBattle();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_Battle_BuffChangeInBattleArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on ES3UserType_GamePlayEvent_Battle_BuffChangeInBattle.Instance already being
		/// set; otherwise null is passed as the element serializer.
		/// </summary>
		public ES3UserType_GamePlayEvent_Battle_BuffChangeInBattleArray() : base(typeof(GamePlayEvent.Battle.BuffChangeInBattle[]), ES3UserType_GamePlayEvent_Battle_BuffChangeInBattle.Instance)
		{
			Instance = this;
		}
	}
}
