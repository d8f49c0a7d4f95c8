/*
 * Converts BattleSkillEvent.ScareMagicEffectOption to and from Easy Save 3 data as one int
 * property keyed "Id", and registers a converter for arrays of it.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Id")]
	public class ES3UserType_BattleSkillEvent_ScareMagicEffectOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_ScareMagicEffectOption() : base(typeof(BattleSkillEvent.ScareMagicEffectOption))
		{ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (BattleSkillEvent.ScareMagicEffectOption)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
		}

		/// <summary>
		/// Loops over every key in the stream. "Id" sets the field and any other key is passed over
		/// with Skip, so extra keys in the data do not stop the read.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (BattleSkillEvent.ScareMagicEffectOption)obj;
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
            var instance = new BattleSkillEvent.ScareMagicEffectOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_ScareMagicEffectOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The array converter takes the element converter's Instance as it is at this moment,
		/// which is null until the element converter has been constructed.
		/// </summary>
		public ES3UserType_BattleSkillEvent_ScareMagicEffectOptionArray() : base(typeof(BattleSkillEvent.ScareMagicEffectOption[]), ES3UserType_BattleSkillEvent_ScareMagicEffectOption.Instance)
		{
			Instance = this;
		}
	}
}
