/*
 * Saves and restores GamePlayEvent.Battle.AddRoleInBattle objects through ES3. WriteObject stores
 * CharacterId, BindSameIdCharacter, AddCount and _baseKey as named properties. The two-argument
 * ReadObject fills an existing object from whatever named properties the reader yields. The
 * one-argument ReadObject creates a new object and passes it to the filling overload. The array
 * type at the end takes the element type's static Instance, so the element type has to be
 * constructed before it.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("CharacterId","BindSameIdCharacter","AddCount","_curCount","_baseKey")]
	public class ES3UserType_GamePlayEvent_Battle_AddRoleInBattle : ES3ObjectType
	{
		/// <summary>
		/// Assigned in the constructor below, and read by the array type's constructor as its
		/// element serializer.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Battle_AddRoleInBattle() : base(typeof(GamePlayEvent.Battle.AddRoleInBattle))
		{ 
			Instance = this;
			priority = 1;
		}

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.Battle.AddRoleInBattle)obj;
			
			writer.WriteProperty("CharacterId", instance.CharacterId, ES3Type_int.Instance);
			writer.WriteProperty("BindSameIdCharacter", instance.BindSameIdCharacter, ES3Type_bool.Instance);
			writer.WriteProperty("AddCount", instance.AddCount, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        /// <summary>
        /// Matches properties by name, so their order in the saved data does not matter. A property
        /// that is absent leaves the field at its current value. A name that appears twice is
        /// assigned twice, so the last value wins.
        /// </summary>
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.Battle.AddRoleInBattle)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "CharacterId":
						instance.CharacterId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "BindSameIdCharacter":
						instance.BindSameIdCharacter = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AddCount":
						instance.AddCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skip moves the reader past the value of an unrecognised name, so the next
					// name is read from the right place.
					default:
						reader.Skip();
						break;
                }
            }
        }

        /// <summary>
        /// The object comes from the parameterless constructor, so any field with no saved property
        /// keeps its constructor default.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.Battle.AddRoleInBattle();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_Battle_AddRoleInBattleArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// If the element type has not been constructed yet, its Instance is still null, and null
		/// is what reaches the base constructor here.
		/// </summary>
		public ES3UserType_GamePlayEvent_Battle_AddRoleInBattleArray() : base(typeof(GamePlayEvent.Battle.AddRoleInBattle[]), ES3UserType_GamePlayEvent_Battle_AddRoleInBattle.Instance)
		{
			Instance = this;
		}
	}
}
