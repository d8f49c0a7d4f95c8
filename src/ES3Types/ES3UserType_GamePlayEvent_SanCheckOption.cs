/*
 * Serializes a SanCheckOption with Easy Save 3 as two strings for the success and fail values, an
 * IsOnlyHero flag and _baseKey. WriteObject writes the four properties by name, and ReadObject
 * assigns each one back by name, skipping unknown names. The parameterless ReadObject builds a new
 * object first, and the array serializer uses this type's static Instance.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"SuccessValue", "FailValue", "IsOnlyHero", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_SanCheckOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_SanCheckOption() : base(typeof(GamePlayEvent.SanCheckOption))
		{ 
			Instance = this; 
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.SanCheckOption)obj;
			
			// SuccessValue and FailValue are kept as strings, so saving and loading preserve their
			// text unchanged and never parse it as a number.
			writer.WriteProperty("SuccessValue", instance.SuccessValue, ES3Type_string.Instance);
			writer.WriteProperty("FailValue", instance.FailValue, ES3Type_string.Instance);
			writer.WriteProperty("IsOnlyHero", instance.IsOnlyHero, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.SanCheckOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SuccessValue":
						instance.SuccessValue = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "FailValue":
						instance.FailValue = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsOnlyHero":
						// A missing IsOnlyHero entry leaves the flag at its prior value, which for
						// a fresh object is the constructor's default.
						instance.IsOnlyHero = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Filling delegates to the overload above, so both read paths accept the same property
			// names.
			var instance = new GamePlayEvent.SanCheckOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_SanCheckOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_SanCheckOptionArray() : base(typeof(GamePlayEvent.SanCheckOption[]), ES3UserType_GamePlayEvent_SanCheckOption.Instance)
		{
			Instance = this;
		}
	}
}
