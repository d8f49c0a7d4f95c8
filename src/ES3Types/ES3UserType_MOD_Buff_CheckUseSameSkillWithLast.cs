/*
 * Saves and restores the single int Id of MOD.Buff_CheckUseSameSkillWithLast with Easy Save 3, and
 * provides an array counterpart built on the same handler.
 */
using UnityEngine;
using System;
using ES3Internal;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Id")]
	public class ES3UserType_MOD_Buff_CheckUseSameSkillWithLast : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_CheckUseSameSkillWithLast() : base(typeof(MOD.Buff_CheckUseSameSkillWithLast))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_CheckUseSameSkillWithLast)obj;
			
			// The key Id must match the case label in ReadObject; renaming only one side makes
			// loads skip the value and leave Id at its default.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_CheckUseSameSkillWithLast)obj;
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
			// A save with no Id property still yields an object, with Id as the constructor set
			// it.
			var instance = new MOD.Buff_CheckUseSameSkillWithLast();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_CheckUseSameSkillWithLastArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_CheckUseSameSkillWithLastArray() : base(typeof(MOD.Buff_CheckUseSameSkillWithLast[]), ES3UserType_MOD_Buff_CheckUseSameSkillWithLast.Instance)
		{
			Instance = this;
		}
	}
}
