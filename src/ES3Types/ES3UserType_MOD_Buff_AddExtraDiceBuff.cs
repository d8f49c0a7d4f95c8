/*
 * Saves and loads MOD.Buff_AddExtraDiceBuff with Easy Save 3 as five named properties: the int
 * Value, three enum fields and the SourceKey string. An array serializer is registered for it as
 * well. Each write emits all five properties. Each read sends stored names to their fields and
 * skips the rest, so missing fields keep the target object's current values.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"Value",
		"CheckSkill",
		"Attr",
		"ExtraAttr",
		"SourceKey"
	})]
	public class ES3UserType_MOD_Buff_AddExtraDiceBuff : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_AddExtraDiceBuff() : base(typeof(MOD.Buff_AddExtraDiceBuff))
		{
			ES3UserType_MOD_Buff_AddExtraDiceBuff.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.Buff_AddExtraDiceBuff buff_AddExtraDiceBuff = (MOD.Buff_AddExtraDiceBuff)obj;
			// Value is a plain int written through ES3Type_int. No range is enforced here, so
			// negative or zero values load unchanged.
			writer.WriteProperty("Value", buff_AddExtraDiceBuff.Value, ES3Type_int.Instance);
			// CheckSkill, Attr and ExtraAttr each use ES3Type_enum. On read they come back as
			// GamePlayEvent.EExploreSkill, EHeroAttribute and ERoleExtraAttribute respectively.
			writer.WriteProperty("CheckSkill", buff_AddExtraDiceBuff.CheckSkill, ES3Type_enum.Instance);
			writer.WriteProperty("Attr", buff_AddExtraDiceBuff.Attr, ES3Type_enum.Instance);
			writer.WriteProperty("ExtraAttr", buff_AddExtraDiceBuff.ExtraAttr, ES3Type_enum.Instance);
			writer.WriteProperty("SourceKey", buff_AddExtraDiceBuff.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.Buff_AddExtraDiceBuff buff_AddExtraDiceBuff = (MOD.Buff_AddExtraDiceBuff)obj;
			foreach (string propertyName in reader.Properties)
			{
				string name = propertyName;
				if (name != null)
				{
					if (!(name == "Value"))
					{
						if (!(name == "CheckSkill"))
						{
							if (!(name == "Attr"))
							{
								if (!(name == "ExtraAttr"))
								{
									if (!(name == "SourceKey"))
									{
										reader.Skip();
									}
									else
									{
										buff_AddExtraDiceBuff.SourceKey = reader.Read<string>(ES3Type_string.Instance);
									}
								}
								else
								{
									buff_AddExtraDiceBuff.ExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
								}
							}
							else
							{
								buff_AddExtraDiceBuff.Attr = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
							}
						}
						else
						{
							buff_AddExtraDiceBuff.CheckSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						}
					}
					else
					{
						buff_AddExtraDiceBuff.Value = reader.Read<int>(ES3Type_int.Instance);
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
			// Creates a default object and fills it through the overload above, so absent
			// properties keep their initial values.
			MOD.Buff_AddExtraDiceBuff buff_AddExtraDiceBuff = new MOD.Buff_AddExtraDiceBuff();
			this.ReadObject<T>(reader, buff_AddExtraDiceBuff);
			return buff_AddExtraDiceBuff;
		}
	}

	public class ES3UserType_MOD_Buff_AddExtraDiceBuffArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer must be constructed before this one, since its static Instance is
		/// passed to the base here.
		/// </summary>
		public ES3UserType_MOD_Buff_AddExtraDiceBuffArray() : base(typeof(MOD.Buff_AddExtraDiceBuff[]), ES3UserType_MOD_Buff_AddExtraDiceBuff.Instance)
		{
			ES3UserType_MOD_Buff_AddExtraDiceBuffArray.Instance = this;
		}
	}
}
