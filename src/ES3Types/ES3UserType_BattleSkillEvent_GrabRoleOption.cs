/*
 * Saves and loads BattleSkillEvent.GrabRoleOption through Easy Save as two named properties, an
 * int Id and a bool IgnoreRoleTag. Write and read must agree on property names, because a name
 * written here but missing from the switch below would be skipped on load.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Id", "IgnoreRoleTag"})]
	public class ES3UserType_BattleSkillEvent_GrabRoleOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_GrabRoleOption() : base(typeof(BattleSkillEvent.GrabRoleOption)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.GrabRoleOption)obj;
			
			// Each value is written with an explicit primitive serializer that matches the one
			// passed to reader.Read in the corresponding case.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("IgnoreRoleTag", instance.IgnoreRoleTag, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.GrabRoleOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IgnoreRoleTag":
						instance.IgnoreRoleTag = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.GrabRoleOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_BattleSkillEvent_GrabRoleOptionArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is taken from its static Instance at this point, so it must
		/// already exist.
		/// </summary>
		public ES3UserType_BattleSkillEvent_GrabRoleOptionArray() : base(typeof(BattleSkillEvent.GrabRoleOption[]), ES3UserType_BattleSkillEvent_GrabRoleOption.Instance)
		{
			Instance = this;
		}
	}
}
