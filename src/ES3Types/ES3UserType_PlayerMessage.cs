/*
 * Saves and loads PlayerMessage objects with Easy Save as two strings, PlayerName and Information,
 * and adds an array handler for them. WriteObject writes both with the string handler. The
 * two-argument ReadObject assigns each stored name to its field, and the one-argument overload
 * creates a new PlayerMessage before delegating to it.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"PlayerName", "Information"})]
	public class ES3UserType_PlayerMessage : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_PlayerMessage() : base(typeof(PlayerMessage))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (PlayerMessage)obj;
			writer.WriteProperty("PlayerName", instance.PlayerName, ES3Type_string.Instance);
			writer.WriteProperty("Information", instance.Information, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (PlayerMessage)obj;
			// If only one of the two names is stored, the other field keeps its constructed value.
			// Extra names are skipped.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "PlayerName":
						instance.PlayerName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Information":
						instance.Information = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // The parameterless constructor runs before any stored value is applied, so stored
            // values overwrite constructor defaults.
            var instance = new PlayerMessage();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_PlayerMessageArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This constructor captures ES3UserType_PlayerMessage.Instance as it is at that moment, so
		/// the element handler must be created earlier.
		/// </summary>
		public ES3UserType_PlayerMessageArray() : base(typeof(PlayerMessage[]), ES3UserType_PlayerMessage.Instance)
		{
			Instance = this;
		}
	}
}
