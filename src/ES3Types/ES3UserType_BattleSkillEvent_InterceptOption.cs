/*
 * Saves and loads BattleSkillEvent.InterceptOption through Easy Save: a TargetType enum and a
 * ForceIntercept bool, each as a named property. Loading matches names, so fields whose names are
 * missing from the data are left as they were.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"TargetType", "ForceIntercept"})]
	public class ES3UserType_BattleSkillEvent_InterceptOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Constructing this publishes it as the static Instance and sets priority to 1; the array
		// serializer copies that reference when it is built.
		public ES3UserType_BattleSkillEvent_InterceptOption() : base(typeof(BattleSkillEvent.InterceptOption)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.InterceptOption)obj;
			
			// The enum is written with the shared ES3Type_enum serializer and read back as
			// BattleSkillEvent.ETargetType.
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			writer.WriteProperty("ForceIntercept", instance.ForceIntercept, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.InterceptOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				
				switch(propertyName)
				{
					
					case "TargetType":
						instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
						break;
					case "ForceIntercept":
						instance.ForceIntercept = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.InterceptOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_BattleSkillEvent_InterceptOptionArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes the element serializer's Instance to the array base.
		/// </summary>
		public ES3UserType_BattleSkillEvent_InterceptOptionArray() : base(typeof(BattleSkillEvent.InterceptOption[]), ES3UserType_BattleSkillEvent_InterceptOption.Instance)
		{
			Instance = this;
		}
	}
}
