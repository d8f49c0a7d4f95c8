/*
 * Persists Buff_LionViolentBuff as AddDamage, AddAttackPunishDice and SourceKey. The write and
 * read sides use matching names and matching serializers for each field. The read side fills a
 * freshly constructed object from whichever of those names the stream holds.
 */
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"AddDamage","AddAttackPunishDice","SourceKey"})]
	public class ES3UserType_MOD_Buff_LionViolentBuff : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_LionViolentBuff() : base(typeof(MOD.Buff_LionViolentBuff)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_LionViolentBuff)obj;
			
			// AddDamage is stored as text through the string serializer, not as a number, and is
			// read back with the same string serializer.
			writer.WriteProperty("AddDamage", instance.AddDamage, ES3Type_string.Instance);
			writer.WriteProperty("AddAttackPunishDice", instance.AddAttackPunishDice, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_LionViolentBuff)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "AddDamage":
						instance.AddDamage = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "AddAttackPunishDice":
						instance.AddAttackPunishDice = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skipping keeps the reader aligned on the next property name when the
						// save holds a key this class does not read.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_LionViolentBuff();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_LionViolentBuffArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_LionViolentBuffArray() : base(typeof(MOD.Buff_LionViolentBuff[]), ES3UserType_MOD_Buff_LionViolentBuff.Instance)
		{
			Instance = this;
		}
	}
}
