/*
 * Saves and loads MOD.Buff_AddAttrMaxValueOption with Easy Save 3 as 11 named properties and
 * registers an array serializer beside it. Four enum fields go through the generic enum
 * serializer; the rest are three bools, an int, a float and two strings. ReadObject tests each
 * stored name against the 11 names in declaration order and assigns the decoded value. A name that
 * matches none of them, or a null name, is skipped.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's managed code stripping from removing this class.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"Attribute",
		"Skill",
		"ExtraAttr",
		"IsBuffType",
		"BuffEffectType",
		"MaxCount",
		"ChangeByRatio",
		"ChangeRatio",
		"AddValue",
		"IsRemove",
		"SourceKey"
	})]
	public class ES3UserType_MOD_Buff_AddAttrMaxValueOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_AddAttrMaxValueOption() : base(typeof(MOD.Buff_AddAttrMaxValueOption))
		{
			ES3UserType_MOD_Buff_AddAttrMaxValueOption.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.Buff_AddAttrMaxValueOption buff_AddAttrMaxValueOption = (MOD.Buff_AddAttrMaxValueOption)obj;
			writer.WriteProperty("Attribute", buff_AddAttrMaxValueOption.Attribute, ES3Type_enum.Instance);
			// Skill is the GamePlayEvent.EExploreSkill enum and ExtraAttr an ERoleExtraAttribute;
			// both share ES3Type_enum with Attribute.
			writer.WriteProperty("Skill", buff_AddAttrMaxValueOption.Skill, ES3Type_enum.Instance);
			writer.WriteProperty("ExtraAttr", buff_AddAttrMaxValueOption.ExtraAttr, ES3Type_enum.Instance);
			writer.WriteProperty("IsBuffType", buff_AddAttrMaxValueOption.IsBuffType, ES3Type_bool.Instance);
			writer.WriteProperty("BuffEffectType", buff_AddAttrMaxValueOption.BuffEffectType, ES3Type_enum.Instance);
			writer.WriteProperty("MaxCount", buff_AddAttrMaxValueOption.MaxCount, ES3Type_int.Instance);
			// ChangeByRatio and ChangeRatio are stored independently. Both are saved whatever the
			// flag's value, so a ratio survives a save even when the flag is false.
			writer.WriteProperty("ChangeByRatio", buff_AddAttrMaxValueOption.ChangeByRatio, ES3Type_bool.Instance);
			writer.WriteProperty("ChangeRatio", buff_AddAttrMaxValueOption.ChangeRatio, ES3Type_float.Instance);
			// AddValue is saved as a string, not a number, and is loaded back as the same string
			// without parsing.
			writer.WriteProperty("AddValue", buff_AddAttrMaxValueOption.AddValue, ES3Type_string.Instance);
			writer.WriteProperty("IsRemove", buff_AddAttrMaxValueOption.IsRemove, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", buff_AddAttrMaxValueOption.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.Buff_AddAttrMaxValueOption buff_AddAttrMaxValueOption = (MOD.Buff_AddAttrMaxValueOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				string name = propertyName;
				if (name != null)
				{
					// Example: "MaxCount" fails five comparisons before it is read, and
					// "SourceKey" fails all ten earlier ones.
					if (!(name == "Attribute"))
					{
						if (!(name == "Skill"))
						{
							if (!(name == "ExtraAttr"))
							{
								if (!(name == "IsBuffType"))
								{
									if (!(name == "BuffEffectType"))
									{
										if (!(name == "MaxCount"))
										{
											if (!(name == "ChangeByRatio"))
											{
												if (!(name == "ChangeRatio"))
												{
													if (!(name == "AddValue"))
													{
														if (!(name == "IsRemove"))
														{
															if (!(name == "SourceKey"))
															{
																// Reached by any name outside the 11; Skip moves
																// past the value so the next property reads
																// correctly.
																reader.Skip();
															}
															else
															{
																buff_AddAttrMaxValueOption.SourceKey = reader.Read<string>(ES3Type_string.Instance);
															}
														}
														else
														{
															buff_AddAttrMaxValueOption.IsRemove = reader.Read<bool>(ES3Type_bool.Instance);
														}
													}
													else
													{
														buff_AddAttrMaxValueOption.AddValue = reader.Read<string>(ES3Type_string.Instance);
													}
												}
												else
												{
													buff_AddAttrMaxValueOption.ChangeRatio = reader.Read<float>(ES3Type_float.Instance);
												}
											}
											else
											{
												buff_AddAttrMaxValueOption.ChangeByRatio = reader.Read<bool>(ES3Type_bool.Instance);
											}
										}
										else
										{
											buff_AddAttrMaxValueOption.MaxCount = reader.Read<int>(ES3Type_int.Instance);
										}
									}
									else
									{
										buff_AddAttrMaxValueOption.BuffEffectType = reader.Read<MOD.EBuffEffectType>(ES3Type_enum.Instance);
									}
								}
								else
								{
									buff_AddAttrMaxValueOption.IsBuffType = reader.Read<bool>(ES3Type_bool.Instance);
								}
							}
							else
							{
								buff_AddAttrMaxValueOption.ExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
							}
						}
						else
						{
							buff_AddAttrMaxValueOption.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						}
					}
					else
					{
						// Attribute is read back as EHeroAttribute.
						buff_AddAttrMaxValueOption.Attribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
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
			// Builds a new object and fills it through the overload above, so fields absent from
			// the data keep their constructor defaults.
			MOD.Buff_AddAttrMaxValueOption buff_AddAttrMaxValueOption = new MOD.Buff_AddAttrMaxValueOption();
			this.ReadObject<T>(reader, buff_AddAttrMaxValueOption);
			return buff_AddAttrMaxValueOption;
		}
	}

	public class ES3UserType_MOD_Buff_AddAttrMaxValueOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element serializer from its static Instance, which must already be set when
		/// this runs.
		/// </summary>
		public ES3UserType_MOD_Buff_AddAttrMaxValueOptionArray() : base(typeof(MOD.Buff_AddAttrMaxValueOption[]), ES3UserType_MOD_Buff_AddAttrMaxValueOption.Instance)
		{
			ES3UserType_MOD_Buff_AddAttrMaxValueOptionArray.Instance = this;
		}
	}
}
