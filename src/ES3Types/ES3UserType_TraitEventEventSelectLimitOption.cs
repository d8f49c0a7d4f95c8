/*
 * Serializes MOD.TraitEvent.EventSelectLimitOption for Easy Save 3 by storing its one enum field,
 * Limit, and restoring it by name on load. It also provides an array type built over the same
 * element serializer.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Limit")]
	public class ES3UserType_MOD_TraitEvent_EventSelectLimitOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_EventSelectLimitOption() : base(typeof(MOD.TraitEvent.EventSelectLimitOption))
		{
			Instance = this;
			priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.EventSelectLimitOption)obj;
			
			// Limit goes through the generic enum serializer. That is why the read side has to
			// name the concrete nested enum type.
			writer.WriteProperty("Limit", instance.Limit, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.EventSelectLimitOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Limit":
						// Reading as EventSelectLimitData.EEventSelectLimit turns the stored value
						// back into that enum. If the property is missing, the constructor's value
						// is left.
						instance.Limit = reader.Read<EventSelectLimitData.EEventSelectLimit>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.EventSelectLimitOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_EventSelectLimitOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This depends on EventSelectLimitOption's serializer having been constructed already,
		/// because Instance is null until then.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_EventSelectLimitOptionArray() : base(typeof(MOD.TraitEvent.EventSelectLimitOption[]), ES3UserType_MOD_TraitEvent_EventSelectLimitOption.Instance)
		{
			Instance = this;
		}
	}
}
