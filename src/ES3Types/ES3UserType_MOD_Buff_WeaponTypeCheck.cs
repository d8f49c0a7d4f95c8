/*
 * Serializes MOD.Buff_WeaponTypeCheck for ES3 as one enum property, WeaponType. Loading creates a
 * new object and assigns the enum if the name is present. An array serializer wraps the element
 * serializer through its static Instance.
 */
using UnityEngine;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"WeaponType"})]
	public class ES3UserType_MOD_Buff_WeaponTypeCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_WeaponTypeCheck() : base(typeof(MOD.Buff_WeaponTypeCheck))
		{ 
            Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_WeaponTypeCheck)obj;
			
			// The enum is written with the generic ES3Type_enum; MOD.EWeaponType is named only
			// when reading.
			writer.WriteProperty("WeaponType", instance.WeaponType, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_WeaponTypeCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "WeaponType":
						// Reads the value as MOD.EWeaponType using the same enum serializer that
						// wrote it.
						instance.WeaponType = reader.Read<MOD.EWeaponType>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_WeaponTypeCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_WeaponTypeCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element serializer's Instance when constructed.
		/// </summary>
		public ES3UserType_MOD_Buff_WeaponTypeCheckArray() : base(typeof(MOD.Buff_WeaponTypeCheck[]), ES3UserType_MOD_Buff_WeaponTypeCheck.Instance)
		{
			Instance = this;
		}
	}
}
