/*
 * Saves and loads MOD.Buff_BattleResultCheck through ES3 as a Game.EFightResult enum named Result
 * and a bool named Not. Reading visits only the names found in the data and skips unknown ones,
 * and the creating overload fills a new instance through the filling one.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Result", "Not"})]
	public class ES3UserType_MOD_Buff_BattleResultCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BattleResultCheck() : base(typeof(MOD.Buff_BattleResultCheck))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_BattleResultCheck)obj;
			
			writer.WriteProperty("Result", instance.Result, ES3Type_enum.Instance);
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_BattleResultCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Result":
						// ES3Type_enum.Instance is shared by all enums; the type argument
						// Game.EFightResult decides which enum the stored value becomes.
						instance.Result = reader.Read<Game.EFightResult>(ES3Type_enum.Instance);
						break;
					case "Not":
						instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_BattleResultCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

    public class ES3UserType_MOD_Buff_BattleResultCheckArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// The element serializer's Instance is read when this constructor runs, so it must already
		/// be set.
		/// </summary>
		public ES3UserType_MOD_Buff_BattleResultCheckArray() : base(typeof(MOD.Buff_BattleResultCheck[]), ES3UserType_MOD_Buff_BattleResultCheck.Instance)
		{
			Instance = this;
		}
	}
}
