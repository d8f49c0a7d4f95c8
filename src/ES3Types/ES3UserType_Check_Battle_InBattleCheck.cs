/*
 * Lets Easy Save 3 store and load Check.Battle.InBattleCheck and arrays of it, whose saved state
 * is only the Not flag and the _key string. Writing emits both under their names, and reading
 * assigns whichever of them the stream holds and skips the rest.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Not", "_key")]
	public class ES3UserType_Check_Battle_InBattleCheck : ES3ObjectType
	{
		/// <summary>
		/// Set once an instance is constructed; the array serializer below captures it at that
		/// point.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_Check_Battle_InBattleCheck() : base(typeof(Check.Battle.InBattleCheck))
		{ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Check.Battle.InBattleCheck)obj;
			
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Check.Battle.InBattleCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Not":
						instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Fields not found in the stream keep whatever the parameterless constructor set.
			var instance = new Check.Battle.InBattleCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Check_Battle_InBattleCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Check_Battle_InBattleCheckArray() : base(typeof(Check.Battle.InBattleCheck[]), ES3UserType_Check_Battle_InBattleCheck.Instance)
		{
			Instance = this;
		}
	}
}
