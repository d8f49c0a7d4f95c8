/*
 * ES3 handler for BattleSkillEvent.BattleResultOption, whose one stored field, Result, is a
 * Game.EFightResult enum. It is written through the shared ES3Type_enum handler and read back with
 * the enum type given as the type argument. Any other name is skipped, and the one-argument
 * ReadObject creates the option before filling it. The Array class uses the static Instance as its
 * element handler.
 */
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Result")]
	public class ES3UserType_BattleSkillEvent_BattleResultOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_BattleResultOption() : base(typeof(BattleSkillEvent.BattleResultOption))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.BattleResultOption)obj;
			
				writer.WriteProperty("Result", instance.Result, ES3Type_enum.Instance);
			}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.BattleResultOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Result":
						// The type argument Game.EFightResult is what lets the shared enum handler
						// return the right enum; without a Result entry the field is left
						// unchanged.
						instance.Result = reader.Read<Game.EFightResult>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		/// <summary>
		/// Creates a fresh option and delegates to the name-matching overload.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.BattleResultOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_BattleResultOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element handler as it is at construction time.
		/// </summary>
		public ES3UserType_BattleSkillEvent_BattleResultOptionArray() : base(typeof(BattleSkillEvent.BattleResultOption[]), ES3UserType_BattleSkillEvent_BattleResultOption.Instance)
		{
			Instance = this;
		}
	}
}
