/*
 * Easy Save 3 serializer for Check.NPC.TeammateCheck and its arrays. WriteObject stores NpcKey,
 * two flags and _key. ReadObject<T>(reader) constructs an empty TeammateCheck and fills it through
 * the overload that walks the stored property names. The array serializer is built on this element
 * serializer's static Instance.
 */
using Check;
using Check.NPC;
using System;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"NpcKey", "CheckInBattleTeam", "IsExit", "_key"})]
	public class ES3UserType_Check_NPC_TeammateCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_Check_NPC_TeammateCheck() : base(typeof(Check.NPC.TeammateCheck)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Check.NPC.TeammateCheck)obj;
			
			writer.WriteProperty("NpcKey", instance.NpcKey, ES3Type_string.Instance);
			// CheckInBattleTeam and IsExit are written as separate bools and read back
			// independently. Either one can be missing from old data without affecting the other.
			writer.WriteProperty("CheckInBattleTeam", instance.CheckInBattleTeam, ES3Type_bool.Instance);
			writer.WriteProperty("IsExit", instance.IsExit, ES3Type_bool.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Check.NPC.TeammateCheck)obj;
			// A property that appears more than once is assigned each time it appears, so the last
			// occurrence wins.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "NpcKey":
						instance.NpcKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "CheckInBattleTeam":
						instance.CheckInBattleTeam = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsExit":
						instance.IsExit = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Check.NPC.TeammateCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_Check_NPC_TeammateCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This relies on ES3UserType_Check_NPC_TeammateCheck having set its Instance first.
		/// </summary>
		public ES3UserType_Check_NPC_TeammateCheckArray() : base(typeof(Check.NPC.TeammateCheck[]), ES3UserType_Check_NPC_TeammateCheck.Instance)
		{
			Instance = this;
		}
	}
}
