/*
 * Lets Easy Save 3 store and load Check.Battle.EnterRuleModuleCheck and arrays of it, saving the
 * IsEnter flag and the _key string under those names. The parameterless ReadObject creates a
 * default object and hands it to the overload that assigns fields by key.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsEnter", "_key")]
	public class ES3UserType_Check_Battle_EnterRuleModuleCheck : ES3ObjectType
	{
		/// <summary>
		/// Assigned in the constructor so the array type can reuse it.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_Check_Battle_EnterRuleModuleCheck() : base(typeof(Check.Battle.EnterRuleModuleCheck))
		{ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Check.Battle.EnterRuleModuleCheck)obj;
			
			writer.WriteProperty("IsEnter", instance.IsEnter, ES3Type_bool.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Check.Battle.EnterRuleModuleCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsEnter":
						instance.IsEnter = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Any other key is skipped, so a save carrying extra entries still loads the
					// two known ones.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Check.Battle.EnterRuleModuleCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Check_Battle_EnterRuleModuleCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element serializer's Instance at construction, so the order in which the two
		/// are created matters.
		/// </summary>
		public ES3UserType_Check_Battle_EnterRuleModuleCheckArray() : base(typeof(Check.Battle.EnterRuleModuleCheck[]), ES3UserType_Check_Battle_EnterRuleModuleCheck.Instance)
		{
			Instance = this;
		}
	}
}
