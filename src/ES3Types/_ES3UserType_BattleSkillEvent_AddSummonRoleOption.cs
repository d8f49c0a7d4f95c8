/*
 * Serializes BattleSkillEvent.AddSummonRoleOption: three bool flags, an int CharacterId, and a
 * nested BattleSkillEvent.RoleEffectShowData under FinalEffect. Scalars go through the built-in
 * ES3 handlers. FinalEffect is written and read through the static Instance of its own user-type
 * handler, which is read at call time rather than at construction. Reading assigns fields by
 * stored name in any order and skips unknown names. The one-argument ReadObject creates the option
 * before filling it.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsBack", "CharacterId", "AddPartner", "AddToEnd", "FinalEffect")]
	public class ES3UserType_BattleSkillEvent_AddSummonRoleOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_AddSummonRoleOption() : base(typeof(BattleSkillEvent.AddSummonRoleOption))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.AddSummonRoleOption)obj;
			
				writer.WriteProperty("IsBack", instance.IsBack, ES3Type_bool.Instance);
				writer.WriteProperty("CharacterId", instance.CharacterId, ES3Type_int.Instance);
				writer.WriteProperty("AddPartner", instance.AddPartner, ES3Type_bool.Instance);
				writer.WriteProperty("AddToEnd", instance.AddToEnd, ES3Type_bool.Instance);
				// ES3UserType_BattleSkillEvent_RoleEffectShowData.Instance is read on each call,
				// so that handler must have been constructed by the time this option is saved.
				writer.WriteProperty("FinalEffect", instance.FinalEffect, ES3UserType_BattleSkillEvent_RoleEffectShowData.Instance);
			}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.AddSummonRoleOption)obj;
			// Properties are matched by name, so the stored order need not follow the write order.
			// Any of the five fields missing from the data keeps its current value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsBack":
						instance.IsBack = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CharacterId":
						instance.CharacterId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "AddPartner":
						instance.AddPartner = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AddToEnd":
						instance.AddToEnd = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "FinalEffect":
						// Uses the same nested handler as the write side, so FinalEffect is read
						// in the format it was written in.
						instance.FinalEffect = reader.Read<BattleSkillEvent.RoleEffectShowData>(ES3UserType_BattleSkillEvent_RoleEffectShowData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		/// <summary>
		/// Creates a new option with the parameterless constructor, then fills it by name.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.AddSummonRoleOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_AddSummonRoleOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Null element handler if ES3UserType_BattleSkillEvent_AddSummonRoleOption has not been
		/// constructed before this one.
		/// </summary>
		public ES3UserType_BattleSkillEvent_AddSummonRoleOptionArray() : base(typeof(BattleSkillEvent.AddSummonRoleOption[]), ES3UserType_BattleSkillEvent_AddSummonRoleOption.Instance)
		{
			Instance = this;
		}
	}
}
