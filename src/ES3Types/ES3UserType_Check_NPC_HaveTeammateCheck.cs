/*
 * Lets Easy Save 3 store and load Check.NPC.HaveTeammateCheck and arrays of it. Three flags,
 * CheckHeroNpc, IncludeBackupTeam and Not, plus the _key string, are written under their own names
 * in that order. ReadObject assigns each one it finds by name, and the parameterless overload
 * first builds a default object to fill.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CheckHeroNpc", "IncludeBackupTeam", "Not", "_key")]
	public class ES3UserType_Check_NPC_HaveTeammateCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Check_NPC_HaveTeammateCheck() : base(typeof(Check.NPC.HaveTeammateCheck))
		{ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Check.NPC.HaveTeammateCheck)obj;
			
			// The three flags share the bool serializer but keep distinct keys, and each key must
			// match a case label in ReadObject.
			writer.WriteProperty("CheckHeroNpc", instance.CheckHeroNpc, ES3Type_bool.Instance);
			writer.WriteProperty("IncludeBackupTeam", instance.IncludeBackupTeam, ES3Type_bool.Instance);
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Check.NPC.HaveTeammateCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CheckHeroNpc":
						instance.CheckHeroNpc = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IncludeBackupTeam":
						instance.IncludeBackupTeam = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Not":
						instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unknown keys are skipped, so flags absent from a save keep their constructed
					// defaults.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Check.NPC.HaveTeammateCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Check_NPC_HaveTeammateCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element serializer's Instance at this point, so that serializer must be
		/// created first.
		/// </summary>
		public ES3UserType_Check_NPC_HaveTeammateCheckArray() : base(typeof(Check.NPC.HaveTeammateCheck[]), ES3UserType_Check_NPC_HaveTeammateCheck.Instance)
		{
			Instance = this;
		}
	}
}
