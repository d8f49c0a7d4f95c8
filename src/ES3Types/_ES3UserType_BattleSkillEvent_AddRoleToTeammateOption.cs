/*
 * ES3 handler for BattleSkillEvent.AddRoleToTeammateOption, whose one stored field is the int Id.
 * WriteObject writes it with the built-in int handler. ReadObject reads it back by name, and the
 * one-argument ReadObject first creates an instance with the parameterless constructor. The Array
 * class wraps the element handler's static Instance.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Id")]
	public class ES3UserType_BattleSkillEvent_AddRoleToTeammateOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_AddRoleToTeammateOption() : base(typeof(BattleSkillEvent.AddRoleToTeammateOption))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.AddRoleToTeammateOption)obj;
			
				writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			}

		/// <summary>
		/// Only a property named exactly Id is assigned; without it the object's Id stays as it
		/// was.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.AddRoleToTeammateOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// Skip steps over the value of any other name so the reader stays aligned.
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		/// <summary>
		/// Creates a fresh option and delegates to the name-matching loop.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.AddRoleToTeammateOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_AddRoleToTeammateOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element handler once, at construction.
		/// </summary>
		public ES3UserType_BattleSkillEvent_AddRoleToTeammateOptionArray() : base(typeof(BattleSkillEvent.AddRoleToTeammateOption[]), ES3UserType_BattleSkillEvent_AddRoleToTeammateOption.Instance)
		{
			Instance = this;
		}
	}
}
