/*
 * Saves and loads BattleSkillEvent.InsertRoleToPositionOption through Easy Save as three named
 * properties: the bools ChangeToFront and ChangeToBack and a TargetType enum. Each property is
 * read back by name, so its order in the data does not matter. The array type shares the element
 * serializer through its static Instance.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"ChangeToFront", "ChangeToBack", "TargetType"})]
	public class ES3UserType_BattleSkillEvent_InsertRoleToPositionOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_InsertRoleToPositionOption() : base(typeof(BattleSkillEvent.InsertRoleToPositionOption)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.InsertRoleToPositionOption)obj;
			
			// Both bools use ES3Type_bool and are stored independently, so any combination of the
			// two round-trips as saved.
			writer.WriteProperty("ChangeToFront", instance.ChangeToFront, ES3Type_bool.Instance);
			writer.WriteProperty("ChangeToBack", instance.ChangeToBack, ES3Type_bool.Instance);
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.InsertRoleToPositionOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				
				switch(propertyName)
				{
					
					case "ChangeToFront":
						instance.ChangeToFront = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ChangeToBack":
						instance.ChangeToBack = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TargetType":
						instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
						break;
					// Other names are skipped, so loading can change only these three fields.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Reading into a newly constructed object means any property missing from the data
			// keeps the constructor's value.
			var instance = new BattleSkillEvent.InsertRoleToPositionOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_BattleSkillEvent_InsertRoleToPositionOptionArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_InsertRoleToPositionOptionArray() : base(typeof(BattleSkillEvent.InsertRoleToPositionOption[]), ES3UserType_BattleSkillEvent_InsertRoleToPositionOption.Instance)
		{
			Instance = this;
		}
	}
}
