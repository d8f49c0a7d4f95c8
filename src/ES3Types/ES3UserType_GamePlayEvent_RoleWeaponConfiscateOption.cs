/*
 * Stores a RoleWeaponConfiscateOption in Easy Save 3 as its target role and _baseKey. The role is
 * delegated to the TargetData user serializer. Reading fills fields by name and skips anything it
 * does not recognise. The array variant reuses this type's static Instance for its elements.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Target_Role", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_RoleWeaponConfiscateOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_RoleWeaponConfiscateOption() : base(typeof(GamePlayEvent.RoleWeaponConfiscateOption))
		{ 
			Instance = this; 
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.RoleWeaponConfiscateOption)obj;
			
			// The target is written through the TargetData serializer rather than a built-in type,
			// so its format comes from that serializer.
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.RoleWeaponConfiscateOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Role":
						// Each Target_Role entry found replaces the current target outright. A
						// save without one leaves the target that was set before reading.
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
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
			// Building with the parameterless constructor means a missing Target_Role stays at
			// that constructor's default.
			var instance = new GamePlayEvent.RoleWeaponConfiscateOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_RoleWeaponConfiscateOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_RoleWeaponConfiscateOptionArray() : base(typeof(GamePlayEvent.RoleWeaponConfiscateOption[]), ES3UserType_GamePlayEvent_RoleWeaponConfiscateOption.Instance)
		{
			Instance = this;
		}
	}
}
