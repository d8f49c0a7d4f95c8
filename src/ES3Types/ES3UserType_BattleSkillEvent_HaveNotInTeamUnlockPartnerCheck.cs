/*
 * Saves and loads BattleSkillEvent.HaveNotInTeamUnlockPartnerCheck through Easy Save. Its only
 * persisted state is the bool Not, which is written and read back as one named property.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Not"})]
	public class ES3UserType_BattleSkillEvent_HaveNotInTeamUnlockPartnerCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Sets priority to 1 and publishes this serializer through the static Instance that the
		// array type below uses.
		public ES3UserType_BattleSkillEvent_HaveNotInTeamUnlockPartnerCheck() : base(typeof(BattleSkillEvent.HaveNotInTeamUnlockPartnerCheck)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.HaveNotInTeamUnlockPartnerCheck)obj;
			
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.HaveNotInTeamUnlockPartnerCheck)obj;
			// Iterates the property names present in the data; if Not is absent, the field keeps
			// the value it held before reading.
			foreach(string propertyName in reader.Properties)
			{
				
				switch(propertyName)
				{
					
					case "Not":
						instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.HaveNotInTeamUnlockPartnerCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_BattleSkillEvent_HaveNotInTeamUnlockPartnerCheckArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		/// <summary>
		/// Wraps the element serializer so arrays of the same check type can be saved.
		/// </summary>
		public ES3UserType_BattleSkillEvent_HaveNotInTeamUnlockPartnerCheckArray() : base(typeof(BattleSkillEvent.HaveNotInTeamUnlockPartnerCheck[]), ES3UserType_BattleSkillEvent_HaveNotInTeamUnlockPartnerCheck.Instance)
		{
			Instance = this;
		}
	}
}
