/*
 * Lets Easy Save 3 store and load Check.Battle.BattleRoleCheck and arrays of it. The saved state
 * is a list of integer CharacterIds, a Type enum nested in the class and a _key string. Writing
 * emits the three in that order, and reading assigns each by key in stream order and ignores the
 * rest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CharacterIds", "Type", "_key")]
	public class ES3UserType_Check_Battle_BattleRoleCheck : ES3ObjectType
	{
		/// <summary>
		/// Filled in by the constructor and null until then; the array type below reads it at its
		/// own construction.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_Check_Battle_BattleRoleCheck() : base(typeof(Check.Battle.BattleRoleCheck))
		{ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Check.Battle.BattleRoleCheck)obj;
			
			// A List<int> serializer is fetched from the type manager by type on every write.
			writer.WriteProperty("CharacterIds", instance.CharacterIds, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<int>)));
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Check.Battle.BattleRoleCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CharacterIds":
						// The reader resolves the list serializer itself from the requested type.
						instance.CharacterIds = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "Type":
						instance.Type = reader.Read<Check.Battle.BattleRoleCheck.EType>(ES3Type_enum.Instance);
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
			// A new object is built with defaults, then filled by the overload above.
			var instance = new Check.Battle.BattleRoleCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Check_Battle_BattleRoleCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Check_Battle_BattleRoleCheckArray() : base(typeof(Check.Battle.BattleRoleCheck[]), ES3UserType_Check_Battle_BattleRoleCheck.Instance)
		{
			Instance = this;
		}
	}
}
