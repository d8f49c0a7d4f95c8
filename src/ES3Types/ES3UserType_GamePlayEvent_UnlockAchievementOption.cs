/*
 * Saves and loads GamePlayEvent.UnlockAchievementOption objects for Easy Save 3 as an integer
 * AchievementId and a _baseKey string, and adds an array type over the same element serializer.
 * Writing emits both properties in a fixed order. Reading matches names in any order and skips
 * unknown ones. The array type takes the element's static Instance when it is constructed, so the
 * element serializer must exist first.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("AchievementId", "_baseKey")]
	public class ES3UserType_GamePlayEvent_UnlockAchievementOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_UnlockAchievementOption() : base(typeof(GamePlayEvent.UnlockAchievementOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.UnlockAchievementOption)obj;
			
			// AchievementId is stored as an Int32 with no range check. Any stored value, including
			// zero or a negative one, is restored as it is.
			writer.WriteProperty("AchievementId", instance.AchievementId, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.UnlockAchievementOption)obj;
			// A property missing from the data leaves its field at the default from the
			// parameterless constructor.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "AchievementId":
						instance.AchievementId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skip steps past any stored name this serializer does not handle.
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Builds a fresh object, then fills it with the overload above so both read paths share
		/// one switch.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.UnlockAchievementOption();
			this.ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_UnlockAchievementOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes the element serializer's Instance as it stands now, which is null if that
		/// serializer has not been constructed.
		/// </summary>
		public ES3UserType_GamePlayEvent_UnlockAchievementOptionArray() : base(typeof(GamePlayEvent.UnlockAchievementOption[]), ES3UserType_GamePlayEvent_UnlockAchievementOption.Instance)
		{
			Instance = this;
		}
	}
}
