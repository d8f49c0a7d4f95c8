/*
 * Saves and restores MOD.TraitEvent.RecoverOption, which has two fields: the int RecoverValue and
 * the bool IsRecoverAll. It includes an array type over the same element serializer. Reading
 * creates a new object and assigns each field whose name appears in the stream.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("RecoverValue", "IsRecoverAll")]
	public class ES3UserType_MOD_TraitEvent_RecoverOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_RecoverOption() : base(typeof(MOD.TraitEvent.RecoverOption))
		{
			Instance = this;
			priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.RecoverOption)obj;
			
			// Both fields are stored independently. RecoverValue is written even when IsRecoverAll
			// is true, and nothing here links the two.
			writer.WriteProperty("RecoverValue", instance.RecoverValue, ES3Type_int.Instance);
			writer.WriteProperty("IsRecoverAll", instance.IsRecoverAll, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.RecoverOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RecoverValue":
						instance.RecoverValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsRecoverAll":
						instance.IsRecoverAll = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					// Unknown names are skipped, and a field absent from the stream keeps the
					// constructor's value.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.RecoverOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_RecoverOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This depends on RecoverOption's static Instance already being set by its constructor.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_RecoverOptionArray() : base(typeof(MOD.TraitEvent.RecoverOption[]), ES3UserType_MOD_TraitEvent_RecoverOption.Instance)
		{
			Instance = this;
		}
	}
}
