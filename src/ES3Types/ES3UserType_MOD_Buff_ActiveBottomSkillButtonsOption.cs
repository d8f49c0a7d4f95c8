/*
 * Saves and loads MOD.Buff_ActiveBottomSkillButtonsOption with Easy Save 3 as two named
 * properties, Active and SourceKey, and registers an array serializer for it. Values come back by
 * name, so the two may appear in either order, and other names are skipped.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"Active",
		"SourceKey"
	})]
	public class ES3UserType_MOD_Buff_ActiveBottomSkillButtonsOption : ES3ObjectType
	{
		public static ES3Type Instance;

		// The constructor stores itself in Instance. The array type's constructor reads that
		// field, so this one must run first.
		public ES3UserType_MOD_Buff_ActiveBottomSkillButtonsOption() : base(typeof(MOD.Buff_ActiveBottomSkillButtonsOption))
		{
			ES3UserType_MOD_Buff_ActiveBottomSkillButtonsOption.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.Buff_ActiveBottomSkillButtonsOption buff_ActiveBottomSkillButtonsOption = (MOD.Buff_ActiveBottomSkillButtonsOption)obj;
			writer.WriteProperty("Active", buff_ActiveBottomSkillButtonsOption.Active, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", buff_ActiveBottomSkillButtonsOption.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.Buff_ActiveBottomSkillButtonsOption buff_ActiveBottomSkillButtonsOption = (MOD.Buff_ActiveBottomSkillButtonsOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				string name = propertyName;
				if (name != null)
				{
					// Example: stored properties Active, then an unknown name, then SourceKey lead
					// to Active being assigned, the unknown value skipped and SourceKey assigned.
					if (!(name == "Active"))
					{
						if (!(name == "SourceKey"))
						{
							reader.Skip();
						}
						else
						{
							buff_ActiveBottomSkillButtonsOption.SourceKey = reader.Read<string>(ES3Type_string.Instance);
						}
					}
					else
					{
						buff_ActiveBottomSkillButtonsOption.Active = reader.Read<bool>(ES3Type_bool.Instance);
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
			// Builds a new object and fills it through the overload above, so a missing Active or
			// SourceKey keeps the field's default value.
			MOD.Buff_ActiveBottomSkillButtonsOption buff_ActiveBottomSkillButtonsOption = new MOD.Buff_ActiveBottomSkillButtonsOption();
			this.ReadObject<T>(reader, buff_ActiveBottomSkillButtonsOption);
			return buff_ActiveBottomSkillButtonsOption;
		}
	}

	public class ES3UserType_MOD_Buff_ActiveBottomSkillButtonsOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Hands the element serializer's Instance to the base, so every array element is written
		/// and read through it.
		/// </summary>
		public ES3UserType_MOD_Buff_ActiveBottomSkillButtonsOptionArray() : base(typeof(MOD.Buff_ActiveBottomSkillButtonsOption[]), ES3UserType_MOD_Buff_ActiveBottomSkillButtonsOption.Instance)
		{
			ES3UserType_MOD_Buff_ActiveBottomSkillButtonsOptionArray.Instance = this;
		}
	}
}
