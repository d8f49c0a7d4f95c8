/*
 * Lets Easy Save 3 store and load Check.Battle.BattleResultCheck and arrays of it, saving the
 * Result enum, the Not flag and the _key string under matching names. Reading copies each
 * recognized key onto an existing object, and the parameterless ReadObject supplies a new object
 * first.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Result", "Not", "_key")]
	public class ES3UserType_Check_Battle_BattleResultCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Check_Battle_BattleResultCheck() : base(typeof(Check.Battle.BattleResultCheck))
		{ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Check.Battle.BattleResultCheck)obj;
			
			// Enums go through the shared ES3Type_enum; on load, the Read call names
			// Game.EFightResult as the concrete type.
			writer.WriteProperty("Result", instance.Result, ES3Type_enum.Instance);
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Check.Battle.BattleResultCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Result":
						instance.Result = reader.Read<Game.EFightResult>(ES3Type_enum.Instance);
						break;
					case "Not":
						instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skipping unmatched keys keeps one unknown entry from stopping the others
					// from loading.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Check.Battle.BattleResultCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Check_Battle_BattleResultCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs the element serializer constructed first, or its null Instance is passed.
		/// </summary>
		public ES3UserType_Check_Battle_BattleResultCheckArray() : base(typeof(Check.Battle.BattleResultCheck[]), ES3UserType_Check_Battle_BattleResultCheck.Instance)
		{
			Instance = this;
		}
	}
}
