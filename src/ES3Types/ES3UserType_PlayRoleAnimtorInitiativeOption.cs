/*
 * Saves and loads PlayRoleAnimtorInitiativeOption objects with Easy Save. Public AnimName and
 * Target_Role are written as properties, and the non-public _baseKey is written by field name. On
 * load, stored names are matched back to those three members, and the private field is set through
 * the reader rather than through a public member. An array handler reuses this handler for each
 * element.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"AnimName", "Target_Role", "_baseKey"})]
	public class ES3UserType_PlayRoleAnimtorInitiativeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_PlayRoleAnimtorInitiativeOption() : base(typeof(PlayRoleAnimtorInitiativeOption))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (PlayRoleAnimtorInitiativeOption)obj;
			writer.WriteProperty("AnimName", instance.AnimName, ES3Type_string.Instance);
			// Target_Role is written with the GamePlayEvent.TargetData handler's Instance, so that
			// handler must already be constructed when this runs.
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			// WritePrivateField takes the field name and the owning object, not a value, and reads
			// the field from the instance by that name.
			writer.WritePrivateField("_baseKey", instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (PlayRoleAnimtorInitiativeOption)obj;
			// Only AnimName, Target_Role and the key are restored; other fields keep their constructed
			// values.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "AnimName":
						instance.AnimName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "_baseKey":
						// The value is read with no explicit handler, so the string handler is
						// chosen from the generic argument. It is then stored into the private
						// field by name.
						reader.SetPrivateField("_baseKey", reader.Read<System.String>(), instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // A fresh instance is created first, so any member missing from the data keeps its
            // constructor value.
            var instance = new PlayRoleAnimtorInitiativeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_PlayRoleAnimtorInitiativeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_PlayRoleAnimtorInitiativeOptionArray() : base(typeof(PlayRoleAnimtorInitiativeOption[]), ES3UserType_PlayRoleAnimtorInitiativeOption.Instance)
		{
			Instance = this;
		}
	}
}
