/*
 * Writes and reads a SkillSelectData's UseCheck, through the MOD.CheckData type, and its _baseKey
 * string, and defines the array type. Here _baseKey is accessed directly as a member, unlike in
 * ShowTipOption.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("UseCheck", "_baseKey")]
	public class ES3UserType_SkillSelectData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SkillSelectData() : base(typeof(global::SkillSelectData))
		{ 
            Instance = this;
            priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::SkillSelectData)obj;
			
			// UseCheck is handed to ES3UserType_MOD_CheckData.Instance, so that type's Instance
			// must be set before any SkillSelectData is written or read.
			writer.WriteProperty("UseCheck", instance.UseCheck, ES3UserType_MOD_CheckData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::SkillSelectData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "UseCheck":
						instance.UseCheck = reader.Read<MOD.CheckData>(ES3UserType_MOD_CheckData.Instance);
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
		
		/// <summary>
		/// Builds and populates a new SkillSelectData; keys missing from the data leave the
		/// constructor's defaults.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::SkillSelectData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_SkillSelectDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_SkillSelectDataArray() : base(typeof(global::SkillSelectData[]), ES3UserType_SkillSelectData.Instance)
		{
			Instance = this;
		}
	}
}
