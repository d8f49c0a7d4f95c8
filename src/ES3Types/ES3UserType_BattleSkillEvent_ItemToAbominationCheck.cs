/*
 * Saves and loads BattleSkillEvent.ItemToAbominationCheck through Easy Save, persisting its int
 * BuffId as one named property.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"BuffId"})]
	public class ES3UserType_BattleSkillEvent_ItemToAbominationCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Besides setting priority to 1, storing this in the static Instance is what lets the
		// array type below find the element serializer.
		public ES3UserType_BattleSkillEvent_ItemToAbominationCheck() : base(typeof(BattleSkillEvent.ItemToAbominationCheck)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.ItemToAbominationCheck)obj;
			
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.ItemToAbominationCheck)obj;
			// Only a property named BuffId is assigned and every other name is skipped, so data
			// without BuffId leaves the field untouched.
			foreach(string propertyName in reader.Properties)
			{
				
				switch(propertyName)
				{
					
					case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A fresh object is constructed and then populated in place by the other overload.
			var instance = new BattleSkillEvent.ItemToAbominationCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_BattleSkillEvent_ItemToAbominationCheckArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_ItemToAbominationCheckArray() : base(typeof(BattleSkillEvent.ItemToAbominationCheck[]), ES3UserType_BattleSkillEvent_ItemToAbominationCheck.Instance)
		{
			Instance = this;
		}
	}
}
