/*
 * Saves and loads BattleSkillEvent.GetRandomItemOption through Easy Save as two named properties:
 * an int list of items and a target-type enum. Reading walks whatever property names the data
 * holds, so their order does not matter. A property missing from the data leaves its field
 * unchanged.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Items", "TargetType"})]
	public class ES3UserType_BattleSkillEvent_GetRandomItemOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_GetRandomItemOption() : base(typeof(BattleSkillEvent.GetRandomItemOption)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.GetRandomItemOption)obj;
			
			// On write, the list serializer is looked up from the type manager. On read, the
			// reader resolves List<int> from the generic argument alone.
			writer.WriteProperty("Items", instance.Items, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List< System.Int32>)));
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.GetRandomItemOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				
				switch(propertyName)
				{
					
					case "Items":
						instance.Items = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "TargetType":
						instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.GetRandomItemOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_BattleSkillEvent_GetRandomItemOptionArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element serializer's Instance at construction time; if the element class has
		/// not been built yet, this passes null.
		/// </summary>
		public ES3UserType_BattleSkillEvent_GetRandomItemOptionArray() : base(typeof(BattleSkillEvent.GetRandomItemOption[]), ES3UserType_BattleSkillEvent_GetRandomItemOption.Instance)
		{
			Instance = this;
		}
	}
}
