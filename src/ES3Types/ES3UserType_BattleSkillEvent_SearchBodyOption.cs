/*
 * Converts BattleSkillEvent.SearchBodyOption to and from Easy Save 3 data through a single int
 * keyed "Id", and registers a matching array converter.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Id")]
	public class ES3UserType_BattleSkillEvent_SearchBodyOption : ES3ObjectType
	{
		/// <summary>
		/// Each constructor call replaces this static field, so it holds the last converter built,
		/// and the array converter reads it.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_SearchBodyOption() : base(typeof(BattleSkillEvent.SearchBodyOption))
		{ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (BattleSkillEvent.SearchBodyOption)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (BattleSkillEvent.SearchBodyOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // A new SearchBodyOption from its parameterless constructor is filled in place; if the
            // stream has no "Id" key, Id stays at the constructor's value.
            var instance = new BattleSkillEvent.SearchBodyOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_SearchBodyOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_SearchBodyOptionArray() : base(typeof(BattleSkillEvent.SearchBodyOption[]), ES3UserType_BattleSkillEvent_SearchBodyOption.Instance)
		{
			Instance = this;
		}
	}
}
