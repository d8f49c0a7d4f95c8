/*
 * Lets Easy Save 3 store BattleSkillEvent.ConvertToGameBranchCheck, whose only saved member is a
 * BaseBranchCheck, and arrays of it.
 */
using System;
using Object=UnityEngine.Object;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Check"})]
	public class ES3UserType_BattleSkillEvent_ConvertToGameBranchCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_ConvertToGameBranchCheck():base(typeof(BattleSkillEvent.ConvertToGameBranchCheck))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.ConvertToGameBranchCheck)obj;
			
			// The wrapped check is written by the shared Instance of the BaseBranchCheck user
			// type, so its own properties are nested inside this object's Check property.
			writer.WriteProperty("Check", instance.Check, ES3UserType_BaseBranchCheck.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.ConvertToGameBranchCheck)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Check":
						instance.Check = reader.Read<BaseBranchCheck>(ES3UserType_BaseBranchCheck.Instance);
						break;
					default:
						// Any property other than Check is skipped, so extra names in the data do
						// not stop the read.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Returns a new object even when the data holds no Check property, in which case Check
			// keeps the constructor's value.
			var instance = new BattleSkillEvent.ConvertToGameBranchCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_ConvertToGameBranchCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_ConvertToGameBranchCheckArray() : base(typeof(BattleSkillEvent.ConvertToGameBranchCheck[]), ES3UserType_BattleSkillEvent_ConvertToGameBranchCheck.Instance)
		{
			Instance = this;
		}
	}
}
