/*
 * Saves and restores GamePlayEvent.Battle.ChangeImmuDeathInBattle objects through ES3. WriteObject
 * stores CharacterId, ChangeType, Count and _baseKey under their own names. The two-argument
 * ReadObject walks the saved names and assigns the matching field, skipping the rest. The
 * one-argument overload constructs a default object first and then fills it. The array type reuses
 * the element type's static Instance, which the element constructor sets.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("CharacterId","ChangeType","Count","_baseKey")]
	public class ES3UserType_GamePlayEvent_Battle_ChangeImmuDeathInBattle : ES3ObjectType
	{
		/// <summary>
		/// Set when this type is constructed. The array type below reads it, so this constructor
		/// must run first.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Battle_ChangeImmuDeathInBattle() : base(typeof(GamePlayEvent.Battle.ChangeImmuDeathInBattle))
		{ 
			Instance = this;
			priority = 1;
		}

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.Battle.ChangeImmuDeathInBattle)obj;
			
			writer.WriteProperty("CharacterId", instance.CharacterId, ES3Type_int.Instance);
			// The enum is written through the shared ES3Type_enum serializer. On reading, the type
			// argument MOD.EAddChangeMode picks the enum.
			writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
			writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.Battle.ChangeImmuDeathInBattle)obj;
            // Each property is assigned as soon as its name is seen. A partial save therefore
            // leaves the fields it lacks untouched.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "CharacterId":
						instance.CharacterId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ChangeType":
						instance.ChangeType = reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
						break;
					case "Count":
						instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unknown property names are passed over with Skip, so the values that
						// follow are still read correctly.
						reader.Skip();
						break;
                }
            }
        }

        /// <summary>
        /// Fields missing from the saved data keep the values that the parameterless constructor
        /// gives them.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.Battle.ChangeImmuDeathInBattle();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_Battle_ChangeImmuDeathInBattleArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Battle_ChangeImmuDeathInBattleArray() : base(typeof(GamePlayEvent.Battle.ChangeImmuDeathInBattle[]), ES3UserType_GamePlayEvent_Battle_ChangeImmuDeathInBattle.Instance)
		{
			Instance = this;
		}
	}
}
