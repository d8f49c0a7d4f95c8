/*
 * Saves and loads a PlayerWorksData with Easy Save 3 as eight named properties. Strings and a bool
 * use built-in serializers, and the two enum fields share the generic enum serializer. The
 * localized AwardName is delegated to its own user type. Reads match names in any order, so the
 * enum's target type comes from each Read call's generic argument rather than from the shared
 * serializer.
 */
using UnityEngine;
using ES3Types;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"IconPath","Name","ModuleType","ModKey","PlayerKey","Type","IsBest","AwardName"})]
	public class ES3UserType_MOD_PlayerWorksData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Instance is published here for the array wrapper and for other serializers that
		// reference this type.
		public ES3UserType_MOD_PlayerWorksData() : base(typeof(PlayerWorksData)){Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (PlayerWorksData)obj;
			
			writer.WriteProperty("IconPath", instance.IconPath, ES3Type_string.Instance);
			writer.WriteProperty("Name", instance.Name, ES3Type_string.Instance);
			// ModuleType and Type both use the one shared ES3Type_enum instance, which is not tied
			// to a particular enum type.
			writer.WriteProperty("ModuleType", instance.ModuleType, ES3Type_enum.Instance);
			writer.WriteProperty("ModKey", instance.ModKey, ES3Type_string.Instance);
			writer.WriteProperty("PlayerKey", instance.PlayerKey, ES3Type_string.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("IsBest", instance.IsBest, ES3Type_bool.Instance);
			// AwardName uses ES3UserType_LocalizationRTEDataKeyKeyData.Instance, which must
			// already be constructed when a PlayerWorksData is written.
			writer.WriteProperty("AwardName", instance.AwardName, ES3UserType_LocalizationRTEDataKeyKeyData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (PlayerWorksData)obj;
			// Each saved name is assigned once when met, and unknown names are skipped.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IconPath":
						instance.IconPath = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Name":
						instance.Name = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ModuleType":
						// The generic argument EModuleType tells the shared enum serializer which
						// enum to produce.
						instance.ModuleType = reader.Read<EModuleType>(ES3Type_enum.Instance);
						break;
					case "ModKey":
						instance.ModKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "PlayerKey":
						instance.PlayerKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Type":
						// The nested enum PlayerWorksData.ModuleAwardsType is named here, so the
						// same serializer yields a different enum type than for ModuleType.
						instance.Type = reader.Read<PlayerWorksData.ModuleAwardsType>(ES3Type_enum.Instance);
						break;
					case "IsBest":
						instance.IsBest = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AwardName":	
						// The nested localization data is read with the same serializer used to
						// write it.
						instance.AwardName = reader.Read<LocalizationRTEDataKeyKeyData>(ES3UserType_LocalizationRTEDataKeyKeyData.Instance);
						break;
					default:
						// Skipped names leave the corresponding fields untouched.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Properties missing from the data keep the parameterless constructor's values.
			var instance = new PlayerWorksData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_PlayerWorksDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_MOD_PlayerWorksData.Instance at construction; null is passed if
		/// that class has not been built.
		/// </summary>
		public ES3UserType_MOD_PlayerWorksDataArray() : base(typeof(PlayerWorksData[]), ES3UserType_MOD_PlayerWorksData.Instance)
		{
			Instance = this;
		}
	}
}
