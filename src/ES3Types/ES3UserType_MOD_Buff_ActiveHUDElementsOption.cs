/*
 * Saves and loads MOD.Buff_ActiveHUDElementsOption with Easy Save 3 as the IsClose flag and the
 * SourceKey string, and registers an array serializer for it. Reading goes by property name and
 * skips unknown or null names.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"IsClose",
		"SourceKey"
	})]
	public class ES3UserType_MOD_Buff_ActiveHUDElementsOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_ActiveHUDElementsOption() : base(typeof(MOD.Buff_ActiveHUDElementsOption))
		{
			ES3UserType_MOD_Buff_ActiveHUDElementsOption.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.Buff_ActiveHUDElementsOption buff_ActiveHUDElementsOption = (MOD.Buff_ActiveHUDElementsOption)obj;
			// Both properties are written on every call, even at their default values, so a saved
			// object holds both names.
			writer.WriteProperty("IsClose", buff_ActiveHUDElementsOption.IsClose, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", buff_ActiveHUDElementsOption.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.Buff_ActiveHUDElementsOption buff_ActiveHUDElementsOption = (MOD.Buff_ActiveHUDElementsOption)obj;
			// This overload writes into an existing object, so fields not found in the data keep
			// whatever that object already held.
			foreach (string propertyName in reader.Properties)
			{
				string name = propertyName;
				if (name != null)
				{
					if (!(name == "IsClose"))
					{
						if (!(name == "SourceKey"))
						{
							reader.Skip();
						}
						else
						{
							buff_ActiveHUDElementsOption.SourceKey = reader.Read<string>(ES3Type_string.Instance);
						}
					}
					else
					{
						buff_ActiveHUDElementsOption.IsClose = reader.Read<bool>(ES3Type_bool.Instance);
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new object is created and then filled, so its defaults stand in for any property
			// that is absent.
			MOD.Buff_ActiveHUDElementsOption buff_ActiveHUDElementsOption = new MOD.Buff_ActiveHUDElementsOption();
			this.ReadObject<T>(reader, buff_ActiveHUDElementsOption);
			return buff_ActiveHUDElementsOption;
		}
	}

	public class ES3UserType_MOD_Buff_ActiveHUDElementsOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is taken from the static Instance at construction, so the element
		/// type must be constructed first.
		/// </summary>
		public ES3UserType_MOD_Buff_ActiveHUDElementsOptionArray() : base(typeof(MOD.Buff_ActiveHUDElementsOption[]), ES3UserType_MOD_Buff_ActiveHUDElementsOption.Instance)
		{
			ES3UserType_MOD_Buff_ActiveHUDElementsOptionArray.Instance = this;
		}
	}
}
