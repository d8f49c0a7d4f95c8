/*
 * Saves and loads GamePlayEvent.Transfer.ShowSystemColorTips objects for Easy Save 3 as three
 * named properties, and adds an array type built on the same element serializer. WriteObject
 * writes the properties in a fixed order. ReadObject accepts them in any order and steps over
 * names it does not know. The element serializer's constructor has to run before the array type's,
 * because the array constructor reads the element's static Instance at that moment.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("localizationKey_TipsKey", "TipsTextColor", "_baseKey")]
	public class ES3UserType_GamePlayEvent_Transfer_ShowSystemColorTips : ES3ObjectType
	{
		/// <summary>
		/// The constructor sets this field. The array type below reaches this serializer through
		/// it, so it stays null until an instance has been built.
		/// </summary>
		public static ES3Type Instance = null;

		/// <summary>
		/// The Preserve attribute keeps Unity code stripping from removing this class.
		/// </summary>
		public ES3UserType_GamePlayEvent_Transfer_ShowSystemColorTips() : base(typeof(GamePlayEvent.Transfer.ShowSystemColorTips)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Transfer.ShowSystemColorTips)obj;
			
			// The localization key goes through its own user type serializer, so its inner fields
			// are laid out there rather than here.
			writer.WriteProperty("localizationKey_TipsKey", instance.localizationKey_TipsKey, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("TipsTextColor", instance.TipsTextColor, ES3Type_string.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Transfer.ShowSystemColorTips)obj;
			// Only properties found in the data are assigned. A name missing from the data leaves
			// its field at the value the parameterless constructor gave it.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "localizationKey_TipsKey":
						instance.localizationKey_TipsKey = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "TipsTextColor":
						instance.TipsTextColor = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skip consumes the value of a name that has no case, so the loop can go on
					// with the next stored property.
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Builds a fresh object and fills it through the overload above, so both read paths share
		/// one switch.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Transfer.ShowSystemColorTips();
			this.ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Transfer_ShowSystemColorTipsArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element serializer's Instance as it stands now, which is null if that
		/// serializer has not been constructed yet.
		/// </summary>
		public ES3UserType_GamePlayEvent_Transfer_ShowSystemColorTipsArray() : base(typeof(GamePlayEvent.Transfer.ShowSystemColorTips[]), ES3UserType_GamePlayEvent_Transfer_ShowSystemColorTips.Instance)
		{
			Instance = this;
		}
	}
}
