/*
 * Saves and loads BattleSkillEvent.ForceUnarmedOption through Easy Save by writing its single Id
 * field as an int property and reading it back by name. The array type reuses the element
 * serializer, so the element class has to be constructed first.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Id"})]
	public class ES3UserType_BattleSkillEvent_ForceUnarmedOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Storing itself in the static Instance lets the array type below pick up this serializer;
		// the constructor also sets priority to 1.
		public ES3UserType_BattleSkillEvent_ForceUnarmedOption() : base(typeof(BattleSkillEvent.ForceUnarmedOption)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.ForceUnarmedOption)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.ForceUnarmedOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// Property names not handled here are skipped, so saved data with extra
					// properties still loads.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.ForceUnarmedOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_BattleSkillEvent_ForceUnarmedOptionArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_ForceUnarmedOptionArray() : base(typeof(BattleSkillEvent.ForceUnarmedOption[]), ES3UserType_BattleSkillEvent_ForceUnarmedOption.Instance)
		{
			Instance = this;
		}
	}
}
