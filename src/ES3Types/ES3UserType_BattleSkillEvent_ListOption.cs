/*
 * Saves and loads BattleSkillEvent.ListOption through Easy Save. Its only state is List, a list of
 * BattleSkillBaseOption that is written and read as one named property.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"List"})]
	public class ES3UserType_BattleSkillEvent_ListOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_ListOption() : base(typeof(BattleSkillEvent.ListOption)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.ListOption)obj;
			
			// The list serializer is looked up in the type manager by the full list type, whereas
			// the read below relies on the generic argument.
			writer.WriteProperty("List", instance.List, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.ListOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				
				switch(propertyName)
				{
					
					// Reading replaces the field with the deserialized list rather than adding to
					// an existing one.
					case "List":
						instance.List = reader.Read<System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.ListOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_BattleSkillEvent_ListOptionArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		/// <summary>
		/// Wraps the element serializer, taken from its static Instance, for ListOption arrays.
		/// </summary>
		public ES3UserType_BattleSkillEvent_ListOptionArray() : base(typeof(BattleSkillEvent.ListOption[]), ES3UserType_BattleSkillEvent_ListOption.Instance)
		{
			Instance = this;
		}
	}
}
