/*
 * Lets Easy Save 3 save and load BattleSkillEvent.ChooseItemOption, which holds an item id and a
 * target selection, plus arrays of the option. Both values are written as named properties and
 * read back by name.
 */
using System;
using Object=UnityEngine.Object;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"ItemId","TargetType"})]
	public class ES3UserType_BattleSkillEvent_ChooseItemOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_ChooseItemOption():base(typeof(BattleSkillEvent.ChooseItemOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.ChooseItemOption)obj;
			
			writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.ChooseItemOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ItemId":
						instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TargetType":
						// TargetType here is read as the top-level ETargetSelect enum rather than
						// the BattleSkillEvent.ETargetType used by other options in this folder.
						instance.TargetType = reader.Read<ETargetSelect>(ES3Type_enum.Instance);
						break;
					default:
						// An unrecognised property, such as one left from a removed field, has its
						// value skipped so reading can move on to the next name.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.ChooseItemOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_ChooseItemOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_ChooseItemOptionArray() : base(typeof(BattleSkillEvent.ChooseItemOption[]), ES3UserType_BattleSkillEvent_ChooseItemOption.Instance)
		{
			Instance = this;
		}
	}
}
