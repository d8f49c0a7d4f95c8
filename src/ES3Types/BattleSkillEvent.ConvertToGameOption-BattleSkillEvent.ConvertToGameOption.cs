/*
 * Saves and loads BattleSkillEvent.ConvertToGameOption with Easy Save 3, writing its ModuleKey
 * string and a list of GamePlayEvent.BaseOption entries as named properties. It also defines the
 * matching array type.
 */
using System;
using System.Collections.Generic;
using Object=UnityEngine.Object;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"ModuleKey","Opts"})]
	public class ES3UserType_BattleSkillEvent_ConvertToGameOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_ConvertToGameOption():base(typeof(BattleSkillEvent.ConvertToGameOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.ConvertToGameOption)obj;
			
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			// Opts holds GamePlayEvent options rather than BattleSkillEvent ones, so its list
			// serializer is fetched from ES3TypeMgr for List<GamePlayEvent.BaseOption>.
			writer.WriteProperty("Opts", instance.Opts, ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.ConvertToGameOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Opts":
						// With no explicit ES3Type given, the reader resolves the list serializer
						// itself from the type argument.
						instance.Opts = reader.Read<List<GamePlayEvent.BaseOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Builds the option with its parameterless constructor before filling it, so missing
			// properties keep their default values.
			var instance = new BattleSkillEvent.ConvertToGameOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_ConvertToGameOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_ConvertToGameOptionArray() : base(typeof(BattleSkillEvent.ConvertToGameOption[]), ES3UserType_BattleSkillEvent_ConvertToGameOption.Instance)
		{
			Instance = this;
		}
	}
}
