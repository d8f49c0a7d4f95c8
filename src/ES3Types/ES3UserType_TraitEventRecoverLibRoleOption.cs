/*
 * Writes and reads MOD.TraitEvent.RecoverLibRoleOption. Its one property, Change, is a nested
 * MOD.ChangeAttrData handled by its own user type serializer. An array type for it is also
 * provided. Loading builds a new object and fills Change when the stream contains it.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Change")]
	public class ES3UserType_MOD_TraitEvent_RecoverLibRoleOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_RecoverLibRoleOption() : base(typeof(MOD.TraitEvent.RecoverLibRoleOption))
		{
			Instance = this;
			priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.RecoverLibRoleOption)obj;
			
			// Change is handed to the ChangeAttrData serializer's static Instance, which must
			// already be constructed when this runs.
			writer.WriteProperty("Change", instance.Change, ES3UserType_MOD_ChangeAttrData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.RecoverLibRoleOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Change":
						// Reading goes through the same serializer, so the nested object's fields
						// are defined there rather than in this file.
						instance.Change = reader.Read<MOD.ChangeAttrData>(ES3UserType_MOD_ChangeAttrData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.RecoverLibRoleOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_RecoverLibRoleOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This captures RecoverLibRoleOption's serializer at construction, so the element type
		/// must be built before it.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_RecoverLibRoleOptionArray() : base(typeof(MOD.TraitEvent.RecoverLibRoleOption[]), ES3UserType_MOD_TraitEvent_RecoverLibRoleOption.Instance)
		{
			Instance = this;
		}
	}
}
