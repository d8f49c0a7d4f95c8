/*
 * Saves and restores GamePlayEvent.ChangeRoleValueOption.ChangeAttrData, the element type of
 * ChangeRoleValueOption.ChangeDatas, through ES3. It holds four enum fields of different enum
 * types, an IsRandomVaule flag, an int ChangeValue and a ConfigStr string, and has no _baseKey.
 * WriteObject stores all seven by name. ReadObject assigns them by name in any order and skips
 * unknown names. The one-argument overload builds a default object first. The array type reuses
 * the static Instance.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("EheroType","EskillType","EattrType","ELifeState","IsRandomVaule","ChangeValue","ConfigStr")]
	public class ES3UserType_GamePlayEvent_ChangeAttrData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_ChangeAttrData() : base(typeof(GamePlayEvent.ChangeRoleValueOption.ChangeAttrData))
		{ 
			Instance = this;
			priority = 1;
		}

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.ChangeRoleValueOption.ChangeAttrData)obj;
			
			// All four enums go through the single shared ES3Type_enum. Each value's own enum type
			// distinguishes them.
			writer.WriteProperty("EheroType", instance.EheroType, ES3Type_enum.Instance);
			writer.WriteProperty("EskillType", instance.EskillType, ES3Type_enum.Instance);
			writer.WriteProperty("EattrType", instance.EattrType, ES3Type_enum.Instance);
			writer.WriteProperty("ELifeState", instance.ELifeState, ES3Type_enum.Instance);
			writer.WriteProperty("IsRandomVaule", instance.IsRandomVaule, ES3Type_bool.Instance);
			writer.WriteProperty("ChangeValue", instance.ChangeValue, ES3Type_int.Instance);
			writer.WriteProperty("ConfigStr", instance.ConfigStr, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.ChangeRoleValueOption.ChangeAttrData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "EheroType":
						// The type arguments EHeroAttribute, GamePlayEvent.EExploreSkill,
						// ERoleExtraAttribute and ELifeState choose the enum for each of the four
						// reads.
						instance.EheroType = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "EskillType":
						instance.EskillType = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "EattrType":
						instance.EattrType = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "ELifeState":
						// global:: pins the type argument to the top-level ELifeState enum, which
						// has the same spelling as the property it fills.
						instance.ELifeState = reader.Read<global::ELifeState>(ES3Type_enum.Instance);
						break;
					case "IsRandomVaule":
						// The property name IsRandomVaule is used exactly as spelled in the type,
						// both here and in the saved data.
						instance.IsRandomVaule = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ChangeValue":
						instance.ChangeValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ConfigStr":
						instance.ConfigStr = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skip passes over the value of an unrecognised name, so the next property
						// is read correctly.
						reader.Skip();
						break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.ChangeRoleValueOption.ChangeAttrData();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_ChangeAttrDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on ES3UserType_GamePlayEvent_ChangeAttrData.Instance being set first; before
		/// that, it is null.
		/// </summary>
		public ES3UserType_GamePlayEvent_ChangeAttrDataArray() : base(typeof(GamePlayEvent.ChangeRoleValueOption.ChangeAttrData[]), ES3UserType_GamePlayEvent_ChangeAttrData.Instance)
		{
			Instance = this;
		}
	}
}
