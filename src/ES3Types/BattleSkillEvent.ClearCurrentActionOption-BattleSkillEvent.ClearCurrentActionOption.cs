/*
 * Converts BattleSkillEvent.ClearCurrentActionOption to and from Easy Save 3 data, storing its
 * target type and IsForce flag as named properties. It also registers an array type built on the
 * same element serializer.
 */
using System;
using Object=UnityEngine.Object;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"TargetType","IsForce"})]
	public class ES3UserType_BattleSkillEvent_ClearCurrentActionOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_ClearCurrentActionOption():base(typeof(BattleSkillEvent.ClearCurrentActionOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.ClearCurrentActionOption)obj;
			
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			writer.WriteProperty("IsForce", instance.IsForce, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.ClearCurrentActionOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TargetType":
						// Reading is by name, so data written with IsForce before TargetType loads
						// the same way.
						instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
						break;
					case "IsForce":
						instance.IsForce = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The option is built with its parameterless constructor first, and any property
			// absent from the data keeps the value that constructor leaves.
			var instance = new BattleSkillEvent.ClearCurrentActionOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_ClearCurrentActionOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is captured here from the static Instance, so it has to be
		/// constructed before this array type.
		/// </summary>
		public ES3UserType_BattleSkillEvent_ClearCurrentActionOptionArray() : base(typeof(BattleSkillEvent.ClearCurrentActionOption[]), ES3UserType_BattleSkillEvent_ClearCurrentActionOption.Instance)
		{
			Instance = this;
		}
	}
}
