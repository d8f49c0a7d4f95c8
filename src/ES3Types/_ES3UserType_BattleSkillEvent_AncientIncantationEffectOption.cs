/*
 * ES3 handler for BattleSkillEvent.AncientIncantationEffectOption, which persists a single int,
 * SelectCount. Writing emits that property through the built-in int handler. Reading assigns it by
 * name and skips any other name. The one-argument ReadObject first builds a new option with its
 * parameterless constructor. The Array class pairs with it for arrays, using this class's static
 * Instance.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SelectCount")]
	public class ES3UserType_BattleSkillEvent_AncientIncantationEffectOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_AncientIncantationEffectOption() : base(typeof(BattleSkillEvent.AncientIncantationEffectOption))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.AncientIncantationEffectOption)obj;
			
				writer.WriteProperty("SelectCount", instance.SelectCount, ES3Type_int.Instance);
			}

		/// <summary>
		/// Fills the object it is given. Without a SelectCount entry the value already on the
		/// object is left untouched.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.AncientIncantationEffectOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SelectCount":
						instance.SelectCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// Skip steps past the value of an unrecognised name so the next name is read
					// at the right place.
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		/// <summary>
		/// Creates an option, then runs the name-matching loop on it.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.AncientIncantationEffectOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_AncientIncantationEffectOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element handler as it stands at this moment; construct the element handler
		/// first for it to be non-null.
		/// </summary>
		public ES3UserType_BattleSkillEvent_AncientIncantationEffectOptionArray() : base(typeof(BattleSkillEvent.AncientIncantationEffectOption[]), ES3UserType_BattleSkillEvent_AncientIncantationEffectOption.Instance)
		{
			Instance = this;
		}
	}
}
