/*
 * Saves and restores GamePlayEvent.Battle.SkillGrowUpOption objects through ES3: the enum Skll, an
 * int Value, and _baseKey, each stored under its own name. The two-argument ReadObject reads the
 * names back in any order and skips unknown ones. The one-argument overload first builds a default
 * object. The array type reuses the element type's static Instance.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("Skll","Value","_baseKey")]
	public class ES3UserType_GamePlayEvent_Battle_SkillGrowUpOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Battle_SkillGrowUpOption() : base(typeof(GamePlayEvent.Battle.SkillGrowUpOption))
		{ 
			Instance = this;
			priority = 1;
		}

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.Battle.SkillGrowUpOption)obj;
			
			// Skll is written through the shared enum serializer. On reading, the type argument
			// GamePlayEvent.EExploreSkill selects the enum.
			writer.WriteProperty("Skll", instance.Skll, ES3Type_enum.Instance);
			writer.WriteProperty("Value", instance.Value, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.Battle.SkillGrowUpOption)obj;
            // Only the names present in the data are assigned. Others keep their existing values.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "Skll":
						instance.Skll = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "Value":
						instance.Value = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skipping an unrecognised property's value keeps the reader positioned at
						// the next name.
						reader.Skip();
						break;
                }
            }
        }

        /// <summary>
        /// Builds an object with the parameterless constructor, then delegates the filling to the
        /// two-argument overload.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.Battle.SkillGrowUpOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_Battle_SkillGrowUpOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type's Instance must already be set here; before its constructor runs, it is
		/// null.
		/// </summary>
		public ES3UserType_GamePlayEvent_Battle_SkillGrowUpOptionArray() : base(typeof(GamePlayEvent.Battle.SkillGrowUpOption[]), ES3UserType_GamePlayEvent_Battle_SkillGrowUpOption.Instance)
		{
			Instance = this;
		}
	}
}
