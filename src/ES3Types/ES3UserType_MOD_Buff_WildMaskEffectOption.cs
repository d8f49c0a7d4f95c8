/*
 * Gives ES3 a serializer for MOD.Buff_WildMaskEffectOption with three properties: the int
 * AddSkillValue, the bool IsRemove and the SourceKey string. Writing emits all three. Loading
 * builds a new object and sets each property found by name, skipping the rest. This file registers
 * only the object serializer, with no array counterpart.
 */
using System;
using UnityEngine;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"AddSkillValue", "IsRemove","SourceKey"})]
	public class ES3UserType_MOD_Buff_WildMaskEffectOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_WildMaskEffectOption() : base(typeof(MOD.Buff_WildMaskEffectOption))
		{ 
            Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_WildMaskEffectOption)obj;
			
			writer.WriteProperty("AddSkillValue", instance.AddSkillValue, ES3Type_int.Instance);
			// IsRemove goes through ES3Type_bool and is read back with the same serializer.
			writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_WildMaskEffectOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "AddSkillValue":
						instance.AddSkillValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsRemove":
						// A missing IsRemove leaves the flag at whatever value the new object was
						// constructed with.
						instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Reading always starts from a fresh object and shares the property switch above.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_WildMaskEffectOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
