/*
 * Saves and loads BattleSkillEvent.CrimsonImprintEffectOption with Easy Save 3. Its only saved
 * field is the integer Id, which is written and read by name, and a matching array type is
 * defined.
 */
using System;
using Object=UnityEngine.Object;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Id"})]
	public class ES3UserType_BattleSkillEvent_CrimsonImprintEffectOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_CrimsonImprintEffectOption():base(typeof(BattleSkillEvent.CrimsonImprintEffectOption))
		{ 
			Instance = this;
			// Priority 1 makes this type preferred over a lower-priority serializer registered for
			// the same type.
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.CrimsonImprintEffectOption)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.CrimsonImprintEffectOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						// Any stored name other than Id is skipped, so Id stays at its constructor
						// value if it is absent.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.CrimsonImprintEffectOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_CrimsonImprintEffectOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is taken from the static Instance when this array type is
		/// constructed.
		/// </summary>
		public ES3UserType_BattleSkillEvent_CrimsonImprintEffectOptionArray() : base(typeof(BattleSkillEvent.CrimsonImprintEffectOption[]), ES3UserType_BattleSkillEvent_CrimsonImprintEffectOption.Instance)
		{
			Instance = this;
		}
	}
}
