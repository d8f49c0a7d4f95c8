/*
 * Saves and loads MOD.TraitEvent.CurrentStateCheck, whose only persisted field is the bool
 * IsInBattle, written and read back by name. The companion array type reuses the element
 * serializer for arrays of these checks. It reads the element type's static Instance when it is
 * constructed, so the element type has to exist first or the array type gets null.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsInBattle")]
	public class ES3UserType_MOD_TraitEvent_CurrentStateCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_CurrentStateCheck() : base(typeof(MOD.TraitEvent.CurrentStateCheck))
		{
			Instance = this;
			priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.CurrentStateCheck)obj;
			
			writer.WriteProperty("IsInBattle", instance.IsInBattle, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.CurrentStateCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsInBattle":
						instance.IsInBattle = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					// If IsInBattle is absent, the constructor's value is kept. Any other name is
					// skipped.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.CurrentStateCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_CurrentStateCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is fixed here at construction, and each array element is written
		/// and read through it.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_CurrentStateCheckArray() : base(typeof(MOD.TraitEvent.CurrentStateCheck[]), ES3UserType_MOD_TraitEvent_CurrentStateCheck.Instance)
		{
			Instance = this;
		}
	}
}
