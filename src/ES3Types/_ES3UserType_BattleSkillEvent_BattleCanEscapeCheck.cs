/*
 * ES3 handler for BattleSkillEvent.BattleCanEscapeCheck, whose only stored field is the int Id.
 * Writing and reading use the built-in int handler. Reading matches names, skips the rest, and
 * leaves Id unchanged when it is absent. The one-argument ReadObject builds a new check before
 * filling it. The Array class uses the static Instance as its element handler.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Id")]
	public class ES3UserType_BattleSkillEvent_BattleCanEscapeCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_BattleCanEscapeCheck() : base(typeof(BattleSkillEvent.BattleCanEscapeCheck))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.BattleCanEscapeCheck)obj;
			
				writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.BattleCanEscapeCheck)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// Only a property named exactly Id is assigned.
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// Skip moves past the value of any other name so the loop stays aligned.
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		/// <summary>
		/// Builds a fresh check and delegates to the two-argument overload.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.BattleCanEscapeCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_BattleCanEscapeCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_BattleSkillEvent_BattleCanEscapeCheck.Instance at construction.
		/// </summary>
		public ES3UserType_BattleSkillEvent_BattleCanEscapeCheckArray() : base(typeof(BattleSkillEvent.BattleCanEscapeCheck[]), ES3UserType_BattleSkillEvent_BattleCanEscapeCheck.Instance)
		{
			Instance = this;
		}
	}
}
