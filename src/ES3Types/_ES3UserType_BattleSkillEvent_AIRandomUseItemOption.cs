/*
 * ES3 handler for BattleSkillEvent.AIRandomUseItemOption, whose only stored field is the integer
 * SelectCount. Loading either fills an object it is given or first creates one with the
 * parameterless constructor. The Array class wraps this handler for arrays of the option.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SelectCount")]
	public class ES3UserType_BattleSkillEvent_AIRandomUseItemOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_AIRandomUseItemOption() : base(typeof(BattleSkillEvent.AIRandomUseItemOption))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.AIRandomUseItemOption)obj;
			
				writer.WriteProperty("SelectCount", instance.SelectCount, ES3Type_int.Instance);
			}

		/// <summary>
		/// If SelectCount is absent from the data, the object keeps its existing value. For
		/// example, a freshly created option keeps whatever its constructor set.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.AIRandomUseItemOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SelectCount":
						instance.SelectCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// Skip moves past the value of an unknown name so reading stays aligned.
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		/// <summary>
		/// Creates a new option, then runs the field loop above on it.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.AIRandomUseItemOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_AIRandomUseItemOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element handler's Instance once, here; it is null if that class has not been
		/// constructed yet.
		/// </summary>
		public ES3UserType_BattleSkillEvent_AIRandomUseItemOptionArray() : base(typeof(BattleSkillEvent.AIRandomUseItemOption[]), ES3UserType_BattleSkillEvent_AIRandomUseItemOption.Instance)
		{
			Instance = this;
		}
	}
}
