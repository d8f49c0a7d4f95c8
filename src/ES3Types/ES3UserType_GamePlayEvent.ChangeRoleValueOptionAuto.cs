/*
 * Saves and restores GamePlayEvent.ChangeRoleValueOption objects through ES3. WriteObject stores
 * the Target_Role value, the IncludeTeammates and IsUnBlock flags, the ChangeDatas list of
 * ChangeAttrData, and _baseKey by name. The two-argument ReadObject assigns each recognised name
 * in any order and skips the rest. The one-argument overload builds a default object and fills it.
 * Target_Role goes through the TargetData user type's static Instance, which must already be set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("Target_Role","IncludeTeammates","ChangeDatas","IsUnBlock","_curDiceData","_tarChangeVaule","_baseKey")]
	public class ES3UserType_GamePlayEvent_ChangeRoleValueOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_ChangeRoleValueOption() : base(typeof(GamePlayEvent.ChangeRoleValueOption))
		{ 
			Instance = this;
			priority = 1;
		}

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.ChangeRoleValueOption)obj;
			
			// Written with ES3UserType_GamePlayEvent_TargetData.Instance, so that serializer must
			// have been constructed before this write runs.
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("IncludeTeammates", instance.IncludeTeammates, ES3Type_bool.Instance);
			// The ChangeDatas list holds ChangeAttrData values, and its serializer is resolved by
			// type through ES3TypeMgr.
			writer.WriteProperty("ChangeDatas", instance.ChangeDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.ChangeRoleValueOption.ChangeAttrData>)));
			writer.WriteProperty("IsUnBlock", instance.IsUnBlock, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.ChangeRoleValueOption)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "Target_Role":
						// global:: resolves GamePlayEvent.TargetData from the root namespace, the
						// same TargetData type that was written.
						instance.Target_Role = reader.Read<global::GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "IncludeTeammates":
						instance.IncludeTeammates = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ChangeDatas":
						// The reader resolves the list serializer from the List<ChangeAttrData>
						// type argument.
						instance.ChangeDatas = reader.Read<System.Collections.Generic.List<GamePlayEvent.ChangeRoleValueOption.ChangeAttrData>>();
						break;
					case "IsUnBlock":
						instance.IsUnBlock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skip consumes an unrecognised property's value so that reading stays
						// aligned.
						reader.Skip();
						break;
                }
            }
        }

        /// <summary>
        /// The parameterless constructor supplies defaults for any field absent from the data,
        /// before the filling overload runs.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.ChangeRoleValueOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}
}
