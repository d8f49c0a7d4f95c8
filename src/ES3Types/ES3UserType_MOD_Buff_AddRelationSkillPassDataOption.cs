/*
 * Writes and reads MOD.Buff_AddRelationSkillPassDataOption objects for Easy Save as two named
 * properties: an int Id and a string SourceKey. Loading creates a new object, walks the stored
 * property names, assigns each matching field and skips names it does not recognise. The array
 * type reuses this serializer for each element.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Id", "SourceKey" })]
	public class ES3UserType_MOD_Buff_AddRelationSkillPassDataOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_AddRelationSkillPassDataOption() : base(typeof(MOD.Buff_AddRelationSkillPassDataOption)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.Buff_AddRelationSkillPassDataOption)obj;
			
			// The property names written here must match the case labels in ReadObject exactly; a
			// name changed on one side only would be skipped on load, leaving that field at its
			// default.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.Buff_AddRelationSkillPassDataOption)obj;
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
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

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_AddRelationSkillPassDataOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_AddRelationSkillPassDataOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_AddRelationSkillPassDataOptionArray() : base(typeof(MOD.Buff_AddRelationSkillPassDataOption[]), ES3UserType_MOD_Buff_AddRelationSkillPassDataOption.Instance)
		{
			Instance = this;
		}
	}
}
