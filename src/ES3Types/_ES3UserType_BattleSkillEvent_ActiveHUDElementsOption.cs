/*
 * ES3 handler for BattleSkillEvent.ActiveHUDElementsOption, which stores a single bool, IsClose.
 * Writing emits that one property. Reading assigns it when the name is found and skips any other
 * name. The one-argument ReadObject creates a new option first. The Array class reuses the static
 * Instance as its element handler.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsClose")]
	public class ES3UserType_BattleSkillEvent_ActiveHUDElementsOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_ActiveHUDElementsOption() : base(typeof(BattleSkillEvent.ActiveHUDElementsOption))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.ActiveHUDElementsOption)obj;
			
				writer.WriteProperty("IsClose", instance.IsClose, ES3Type_bool.Instance);
			}

		/// <summary>
		/// When IsClose is missing from the data, the object keeps its current value instead of
		/// being reset.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.ActiveHUDElementsOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsClose":
						instance.IsClose = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					// Skip steps over the value of an unknown name so the loop reads the next name
					// correctly.
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		/// <summary>
		/// Creates the option, then fills it through the two-argument overload.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.ActiveHUDElementsOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_ActiveHUDElementsOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element handler is taken from the static Instance at this moment; it is null if that
		/// class is not yet constructed.
		/// </summary>
		public ES3UserType_BattleSkillEvent_ActiveHUDElementsOptionArray() : base(typeof(BattleSkillEvent.ActiveHUDElementsOption[]), ES3UserType_BattleSkillEvent_ActiveHUDElementsOption.Instance)
		{
			Instance = this;
		}
	}
}
