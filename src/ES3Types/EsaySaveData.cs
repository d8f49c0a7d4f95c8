/*
 * Converts a set of game buff and option objects to and from Easy Save 3 data, with one object
 * converter and one array converter per type. Each object converter writes a fixed list of named
 * properties in WriteObject. Its two ReadObject overloads either fill an existing instance or
 * build a new one and then fill it, matching each stored property name and skipping the rest. Each
 * converter stores itself in a static Instance field when it is constructed. Each array converter
 * reads its element converter's Instance in its constructor, so the element converter has to be
 * built first.
 */
using System.Collections.Generic;
using ES3Internal;
using ES3Types;
using UnityEngine;

namespace ES3Types
{
	/// <summary>
	/// The names listed here are the same four that WriteObject writes and ReadObject recognises,
	/// so a property added to one place has to be added to the other two.
	/// </summary>
	[ES3PropertiesAttribute(new string[]
	{
		"TargetDatas",
		"TargetType",
		"TargetAddData",
		"SourceKey"
	})]
	[UnityEngine.Scripting.Preserve]
	public class ES3UserType_MOD_Buff_SetRoleToValueOption : ES3ObjectType
	{
		// Passes the serialized runtime type to the ES3ObjectType base, which ties this converter
		// to MOD.Buff_SetRoleToValueOption values.
		public ES3UserType_MOD_Buff_SetRoleToValueOption() : base(typeof(MOD.Buff_SetRoleToValueOption))
		{
			// Publishing this instance is what lets the matching array converter and other code
			// find it; until this constructor runs, Instance stays null.
			ES3UserType_MOD_Buff_SetRoleToValueOption.Instance = this;
			// Every object converter in this file sets the inherited priority to 1; the array
			// converters do not set it.
			this.priority = 1;
		}

		// Writes four properties by name, each with an explicit converter, so the read side can
		// dispatch on the same name strings.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.Buff_SetRoleToValueOption buff_SetRoleToValueOption = (MOD.Buff_SetRoleToValueOption)obj;
			// The list converter is looked up through ES3TypeMgr at write time, because there is
			// no static Instance field for generic list types.
			writer.WriteProperty("TargetDatas", buff_SetRoleToValueOption.TargetDatas, ES3TypeMgr.GetES3Type(typeof(List<MOD.Buff_SetRoleToValueOption.RoleTargetValueData>)));
			// TargetType is an enum and goes through the shared enum converter, not a converter
			// specific to this type.
			writer.WriteProperty("TargetType", buff_SetRoleToValueOption.TargetType, ES3Type_enum.Instance);
			writer.WriteProperty("TargetAddData", buff_SetRoleToValueOption.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
			writer.WriteProperty("SourceKey", buff_SetRoleToValueOption.SourceKey, ES3Type_string.Instance);
		}

		// Fills an object that already exists instead of creating one, so any property that is
		// absent from the stored data keeps its current value.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.Buff_SetRoleToValueOption buff_SetRoleToValueOption = (MOD.Buff_SetRoleToValueOption)obj;
			// Stored properties can arrive in any order; each name is tested against the known
			// names in turn, and the first match reads its value.
			foreach (string text in reader.Properties)
			{
				if (text != null)
				{
					if (!(text == "TargetDatas"))
					{
						if (!(text == "TargetType"))
						{
							if (!(text == "TargetAddData"))
							{
								if (!(text == "SourceKey"))
								{
									// Skipping, and not failing, on an unknown name means data
									// written with extra properties still loads. For stored names
									// "TargetType", "Extra" and "SourceKey", TargetType and
									// SourceKey are set, Extra is skipped, and TargetDatas and
									// TargetAddData are left untouched.
									reader.Skip();
								}
								else
								{
									buff_SetRoleToValueOption.SourceKey = reader.Read<string>(ES3Type_string.Instance);
								}
							}
							else
							{
								buff_SetRoleToValueOption.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
							}
						}
						else
						{
							buff_SetRoleToValueOption.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
						}
					}
					else
					{
						// Unlike the write side, the list is read without an explicit converter,
						// so the reader resolves the converter for the list type itself.
						buff_SetRoleToValueOption.TargetDatas = reader.Read<List<MOD.Buff_SetRoleToValueOption.RoleTargetValueData>>();
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		// Creates a fresh instance with the parameterless constructor and delegates to the filling
		// overload, so fields with no stored property keep whatever that constructor gives them.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.Buff_SetRoleToValueOption buff_SetRoleToValueOption = new MOD.Buff_SetRoleToValueOption();
			this.ReadObject<T>(reader, buff_SetRoleToValueOption);
			return buff_SetRoleToValueOption;
		}

		// Set only by the constructor above; other converters in this file read it by name, such
		// as the array converter's constructor.
		public static ES3Type Instance;
	}

	/// <summary>
	/// Handles arrays of MOD.Buff_SetRoleToValueOption by pairing the array type with the element
	/// converter.
	/// </summary>
	public class ES3UserType_MOD_Buff_SetRoleToValueOptionArray : ES3ArrayType
	{
		/// <summary>
		/// Reads the element converter's Instance at construction time; if this array converter
		/// were built first, null would be passed as the element converter.
		/// </summary>
		public ES3UserType_MOD_Buff_SetRoleToValueOptionArray() : base(typeof(MOD.Buff_SetRoleToValueOption[]), ES3UserType_MOD_Buff_SetRoleToValueOption.Instance)
		{
			ES3UserType_MOD_Buff_SetRoleToValueOptionArray.Instance = this;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// The only property written and read for this type is SourceKey.
	/// </summary>
	[ES3PropertiesAttribute(new string[]
	{
		"SourceKey"
	})]
	[UnityEngine.Scripting.Preserve]
	public class ES3UserType_MOD_Buff_ShatteredMemoryEffectOption : ES3ObjectType
	{
		// Registers the converter for MOD.Buff_ShatteredMemoryEffectOption and publishes it
		// through Instance.
		public ES3UserType_MOD_Buff_ShatteredMemoryEffectOption() : base(typeof(MOD.Buff_ShatteredMemoryEffectOption))
		{
			ES3UserType_MOD_Buff_ShatteredMemoryEffectOption.Instance = this;
			this.priority = 1;
		}

		// Writes SourceKey alone; nothing else on the object is saved.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.Buff_ShatteredMemoryEffectOption buff_ShatteredMemoryEffectOption = (MOD.Buff_ShatteredMemoryEffectOption)obj;
			writer.WriteProperty("SourceKey", buff_ShatteredMemoryEffectOption.SourceKey, ES3Type_string.Instance);
		}

		// With a single known name, one equality test is enough; a null name fails the test and is
		// skipped without a separate null check.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.Buff_ShatteredMemoryEffectOption buff_ShatteredMemoryEffectOption = (MOD.Buff_ShatteredMemoryEffectOption)obj;
			foreach (string text in reader.Properties)
			{
				if (text == "SourceKey")
				{
					buff_ShatteredMemoryEffectOption.SourceKey = reader.Read<string>(ES3Type_string.Instance);
				}
				else
				{
					// Skips the value of any property other than SourceKey, so extra stored data
					// does not stop the load.
					reader.Skip();
				}
			}
		}

		// A new instance filled from the reader; when SourceKey is missing, the constructor's
		// value stays.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.Buff_ShatteredMemoryEffectOption buff_ShatteredMemoryEffectOption = new MOD.Buff_ShatteredMemoryEffectOption();
			this.ReadObject<T>(reader, buff_ShatteredMemoryEffectOption);
			return buff_ShatteredMemoryEffectOption;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// Array converter for MOD.Buff_ShatteredMemoryEffectOption; it relies on the element converter
	/// having been constructed first.
	/// </summary>
	public class ES3UserType_MOD_Buff_ShatteredMemoryEffectOptionArray : ES3ArrayType
	{
		public ES3UserType_MOD_Buff_ShatteredMemoryEffectOptionArray() : base(typeof(MOD.Buff_ShatteredMemoryEffectOption[]), ES3UserType_MOD_Buff_ShatteredMemoryEffectOption.Instance)
		{
			ES3UserType_MOD_Buff_ShatteredMemoryEffectOptionArray.Instance = this;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// Seven properties, including three localization key objects and two nested lists of buff
	/// options.
	/// </summary>
	[ES3PropertiesAttribute(new string[]
	{
		"ShowConfirmButtons",
		"ContentLoc",
		"ConfirmLoc",
		"CancelLoc",
		"ConfirmOpts",
		"CancelOpts",
		"SourceKey"
	})]
	[UnityEngine.Scripting.Preserve]
	public class ES3UserType_MOD_Buff_ShowConfirmPopup : ES3ObjectType
	{
		// Registers the converter for MOD.Buff_ShowConfirmPopup.
		public ES3UserType_MOD_Buff_ShowConfirmPopup() : base(typeof(MOD.Buff_ShowConfirmPopup))
		{
			ES3UserType_MOD_Buff_ShowConfirmPopup.Instance = this;
			this.priority = 1;
		}

		// Writes the button flag, three localization entries, both option lists and SourceKey, in
		// the order listed in the attribute.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.Buff_ShowConfirmPopup buff_ShowConfirmPopup = (MOD.Buff_ShowConfirmPopup)obj;
			writer.WriteProperty("ShowConfirmButtons", buff_ShowConfirmPopup.ShowConfirmButtons, ES3Type_bool.Instance);
			// ContentLoc, ConfirmLoc and CancelLoc all share the LocalizationBuffKeyData
			// converter, so a change to that converter affects all three.
			writer.WriteProperty("ContentLoc", buff_ShowConfirmPopup.ContentLoc, ES3UserType_LocalizationBuffKeyData.Instance);
			writer.WriteProperty("ConfirmLoc", buff_ShowConfirmPopup.ConfirmLoc, ES3UserType_LocalizationBuffKeyData.Instance);
			writer.WriteProperty("CancelLoc", buff_ShowConfirmPopup.CancelLoc, ES3UserType_LocalizationBuffKeyData.Instance);
			// ConfirmOpts and CancelOpts are lists of the base option type, so each list nests
			// further option objects inside this one.
			writer.WriteProperty("ConfirmOpts", buff_ShowConfirmPopup.ConfirmOpts, ES3TypeMgr.GetES3Type(typeof(List<MOD.BaseBuffOption>)));
			writer.WriteProperty("CancelOpts", buff_ShowConfirmPopup.CancelOpts, ES3TypeMgr.GetES3Type(typeof(List<MOD.BaseBuffOption>)));
			writer.WriteProperty("SourceKey", buff_ShowConfirmPopup.SourceKey, ES3Type_string.Instance);
		}

		// Fills an existing popup object; any of the seven properties that is missing from the
		// data keeps its current value.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.Buff_ShowConfirmPopup buff_ShowConfirmPopup = (MOD.Buff_ShowConfirmPopup)obj;
			// The chain tests ShowConfirmButtons first and SourceKey last; the order only affects
			// speed, since the names are distinct.
			foreach (string text in reader.Properties)
			{
				if (text != null)
				{
					if (!(text == "ShowConfirmButtons"))
					{
						if (!(text == "ContentLoc"))
						{
							if (!(text == "ConfirmLoc"))
							{
								if (!(text == "CancelLoc"))
								{
									if (!(text == "ConfirmOpts"))
									{
										if (!(text == "CancelOpts"))
										{
											if (!(text == "SourceKey"))
											{
												reader.Skip();
											}
											else
											{
												buff_ShowConfirmPopup.SourceKey = reader.Read<string>(ES3Type_string.Instance);
											}
										}
										else
										{
											buff_ShowConfirmPopup.CancelOpts = reader.Read<List<MOD.BaseBuffOption>>();
										}
									}
									else
									{
										buff_ShowConfirmPopup.ConfirmOpts = reader.Read<List<MOD.BaseBuffOption>>();
									}
								}
								else
								{
									// All three localization fields are read back with the same
									// converter that wrote them, so both sides stay in the same
									// format.
									buff_ShowConfirmPopup.CancelLoc = reader.Read<LocalizationBuffKeyData>(ES3UserType_LocalizationBuffKeyData.Instance);
								}
							}
							else
							{
								buff_ShowConfirmPopup.ConfirmLoc = reader.Read<LocalizationBuffKeyData>(ES3UserType_LocalizationBuffKeyData.Instance);
							}
						}
						else
						{
							buff_ShowConfirmPopup.ContentLoc = reader.Read<LocalizationBuffKeyData>(ES3UserType_LocalizationBuffKeyData.Instance);
						}
					}
					else
					{
						buff_ShowConfirmPopup.ShowConfirmButtons = reader.Read<bool>(ES3Type_bool.Instance);
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		// A new popup is filled from the stored properties; fields that are not stored keep the
		// constructor's values.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.Buff_ShowConfirmPopup buff_ShowConfirmPopup = new MOD.Buff_ShowConfirmPopup();
			this.ReadObject<T>(reader, buff_ShowConfirmPopup);
			return buff_ShowConfirmPopup;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// Array converter for MOD.Buff_ShowConfirmPopup, built on the element converter's Instance.
	/// </summary>
	public class ES3UserType_MOD_Buff_ShowConfirmPopupArray : ES3ArrayType
	{
		public ES3UserType_MOD_Buff_ShowConfirmPopupArray() : base(typeof(MOD.Buff_ShowConfirmPopup[]), ES3UserType_MOD_Buff_ShowConfirmPopup.Instance)
		{
			ES3UserType_MOD_Buff_ShowConfirmPopupArray.Instance = this;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// Dialog data, a head-closing flag and SourceKey are the saved properties.
	/// </summary>
	[ES3PropertiesAttribute(new string[]
	{
		"DialogData",
		"IsCloseHead",
		"SourceKey"
	})]
	[UnityEngine.Scripting.Preserve]
	public class ES3UserType_MOD_Buff_ShowDialogOption : ES3ObjectType
	{
		// Registers the converter for MOD.Buff_ShowDialogOption.
		public ES3UserType_MOD_Buff_ShowDialogOption() : base(typeof(MOD.Buff_ShowDialogOption))
		{
			ES3UserType_MOD_Buff_ShowDialogOption.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.Buff_ShowDialogOption buff_ShowDialogOption = (MOD.Buff_ShowDialogOption)obj;
			// DialogData goes through the converter for GamePlayEvent.TimeLine.DialogBoxData, so
			// its inner format is defined by that converter and not here.
			writer.WriteProperty("DialogData", buff_ShowDialogOption.DialogData, ES3UserType_GamePlayEvent_TimeLine_DialogBoxData.Instance);
			writer.WriteProperty("IsCloseHead", buff_ShowDialogOption.IsCloseHead, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", buff_ShowDialogOption.SourceKey, ES3Type_string.Instance);
		}

		// Fills an existing dialog option, matching each stored name against the three known ones.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.Buff_ShowDialogOption buff_ShowDialogOption = (MOD.Buff_ShowDialogOption)obj;
			foreach (string text in reader.Properties)
			{
				if (text != null)
				{
					if (!(text == "DialogData"))
					{
						if (!(text == "IsCloseHead"))
						{
							if (!(text == "SourceKey"))
							{
								// An unknown name's value is skipped so the reader moves on to the
								// next property.
								reader.Skip();
							}
							else
							{
								buff_ShowDialogOption.SourceKey = reader.Read<string>(ES3Type_string.Instance);
							}
						}
						else
						{
							buff_ShowDialogOption.IsCloseHead = reader.Read<bool>(ES3Type_bool.Instance);
						}
					}
					else
					{
						buff_ShowDialogOption.DialogData = reader.Read<GamePlayEvent.TimeLine.DialogBoxData>(ES3UserType_GamePlayEvent_TimeLine_DialogBoxData.Instance);
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		// Builds and fills a new dialog option object.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.Buff_ShowDialogOption buff_ShowDialogOption = new MOD.Buff_ShowDialogOption();
			this.ReadObject<T>(reader, buff_ShowDialogOption);
			return buff_ShowDialogOption;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// Array converter for MOD.Buff_ShowDialogOption.
	/// </summary>
	public class ES3UserType_MOD_Buff_ShowDialogOptionArray : ES3ArrayType
	{
		public ES3UserType_MOD_Buff_ShowDialogOptionArray() : base(typeof(MOD.Buff_ShowDialogOption[]), ES3UserType_MOD_Buff_ShowDialogOption.Instance)
		{
			ES3UserType_MOD_Buff_ShowDialogOptionArray.Instance = this;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// An integer value, a hit flag and SourceKey are the saved properties.
	/// </summary>
	[ES3PropertiesAttribute(new string[]
	{
		"Value",
		"IsHit",
		"SourceKey"
	})]
	[UnityEngine.Scripting.Preserve]
	public class ES3UserType_MOD_Buff_ShowHUDAttValueOption : ES3ObjectType
	{
		// Registers the converter for MOD.Buff_ShowHUDAttValueOption.
		public ES3UserType_MOD_Buff_ShowHUDAttValueOption() : base(typeof(MOD.Buff_ShowHUDAttValueOption))
		{
			ES3UserType_MOD_Buff_ShowHUDAttValueOption.Instance = this;
			this.priority = 1;
		}

		// Value is written as an int and IsHit as a bool, each with its own built-in converter.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.Buff_ShowHUDAttValueOption buff_ShowHUDAttValueOption = (MOD.Buff_ShowHUDAttValueOption)obj;
			writer.WriteProperty("Value", buff_ShowHUDAttValueOption.Value, ES3Type_int.Instance);
			writer.WriteProperty("IsHit", buff_ShowHUDAttValueOption.IsHit, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", buff_ShowHUDAttValueOption.SourceKey, ES3Type_string.Instance);
		}

		// Fills an existing object; missing properties leave their fields unchanged.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.Buff_ShowHUDAttValueOption buff_ShowHUDAttValueOption = (MOD.Buff_ShowHUDAttValueOption)obj;
			foreach (string text in reader.Properties)
			{
				if (text != null)
				{
					if (!(text == "Value"))
					{
						if (!(text == "IsHit"))
						{
							if (!(text == "SourceKey"))
							{
								reader.Skip();
							}
							else
							{
								buff_ShowHUDAttValueOption.SourceKey = reader.Read<string>(ES3Type_string.Instance);
							}
						}
						else
						{
							buff_ShowHUDAttValueOption.IsHit = reader.Read<bool>(ES3Type_bool.Instance);
						}
					}
					else
					{
						// Value is read back as an int, the same type it was written as.
						buff_ShowHUDAttValueOption.Value = reader.Read<int>(ES3Type_int.Instance);
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		// Creates and fills a new MOD.Buff_ShowHUDAttValueOption.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.Buff_ShowHUDAttValueOption buff_ShowHUDAttValueOption = new MOD.Buff_ShowHUDAttValueOption();
			this.ReadObject<T>(reader, buff_ShowHUDAttValueOption);
			return buff_ShowHUDAttValueOption;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// Array converter for MOD.Buff_ShowHUDAttValueOption.
	/// </summary>
	public class ES3UserType_MOD_Buff_ShowHUDAttValueOptionArray : ES3ArrayType
	{
		public ES3UserType_MOD_Buff_ShowHUDAttValueOptionArray() : base(typeof(MOD.Buff_ShowHUDAttValueOption[]), ES3UserType_MOD_Buff_ShowHUDAttValueOption.Instance)
		{
			ES3UserType_MOD_Buff_ShowHUDAttValueOptionArray.Instance = this;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// A localization entry and SourceKey are the saved properties.
	/// </summary>
	[ES3PropertiesAttribute(new string[]
	{
		"LocData",
		"SourceKey"
	})]
	[UnityEngine.Scripting.Preserve]
	public class ES3UserType_MOD_Buff_ShowHUDTextOption : ES3ObjectType
	{
		// Registers the converter for MOD.Buff_ShowHUDTextOption.
		public ES3UserType_MOD_Buff_ShowHUDTextOption() : base(typeof(MOD.Buff_ShowHUDTextOption))
		{
			ES3UserType_MOD_Buff_ShowHUDTextOption.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.Buff_ShowHUDTextOption buff_ShowHUDTextOption = (MOD.Buff_ShowHUDTextOption)obj;
			// LocData uses the LocalizationBattleSkillKeyData converter, not the buff key
			// converter used by the popup type above.
			writer.WriteProperty("LocData", buff_ShowHUDTextOption.LocData, ES3UserType_LocalizationBattleSkillKeyData.Instance);
			writer.WriteProperty("SourceKey", buff_ShowHUDTextOption.SourceKey, ES3Type_string.Instance);
		}

		// Matches LocData and SourceKey and skips every other stored name.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.Buff_ShowHUDTextOption buff_ShowHUDTextOption = (MOD.Buff_ShowHUDTextOption)obj;
			foreach (string text in reader.Properties)
			{
				if (text != null)
				{
					if (!(text == "LocData"))
					{
						if (!(text == "SourceKey"))
						{
							reader.Skip();
						}
						else
						{
							buff_ShowHUDTextOption.SourceKey = reader.Read<string>(ES3Type_string.Instance);
						}
					}
					else
					{
						// Reads LocData with the same battle-skill localization converter used on
						// write.
						buff_ShowHUDTextOption.LocData = reader.Read<LocalizationBattleSkillKeyData>(ES3UserType_LocalizationBattleSkillKeyData.Instance);
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		// Creates and fills a new MOD.Buff_ShowHUDTextOption.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.Buff_ShowHUDTextOption buff_ShowHUDTextOption = new MOD.Buff_ShowHUDTextOption();
			this.ReadObject<T>(reader, buff_ShowHUDTextOption);
			return buff_ShowHUDTextOption;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// Array converter for MOD.Buff_ShowHUDTextOption.
	/// </summary>
	public class ES3UserType_MOD_Buff_ShowHUDTextOptionArray : ES3ArrayType
	{
		public ES3UserType_MOD_Buff_ShowHUDTextOptionArray() : base(typeof(MOD.Buff_ShowHUDTextOption[]), ES3UserType_MOD_Buff_ShowHUDTextOption.Instance)
		{
			ES3UserType_MOD_Buff_ShowHUDTextOptionArray.Instance = this;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// Only the comparison kind and the comparison value are saved; unlike most converters here,
	/// this one has no SourceKey.
	/// </summary>
	[ES3PropertiesAttribute(new string[]
	{
		"CompareType",
		"CompareValue"
	})]
	[UnityEngine.Scripting.Preserve]
	public class ES3UserType_MOD_Buff_SkipMagicCostCheck : ES3ObjectType
	{
		// Registers the converter for MOD.Buff_SkipMagicCostCheck.
		public ES3UserType_MOD_Buff_SkipMagicCostCheck() : base(typeof(MOD.Buff_SkipMagicCostCheck))
		{
			ES3UserType_MOD_Buff_SkipMagicCostCheck.Instance = this;
			this.priority = 1;
		}

		// Writes a compare type and a compare value, so a loaded check can be evaluated with the
		// same settings.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.Buff_SkipMagicCostCheck buff_SkipMagicCostCheck = (MOD.Buff_SkipMagicCostCheck)obj;
			// CompareType is a MOD.ECompareType enum and goes through the shared enum converter.
			writer.WriteProperty("CompareType", buff_SkipMagicCostCheck.CompareType, ES3Type_enum.Instance);
			writer.WriteProperty("CompareValue", buff_SkipMagicCostCheck.CompareValue, ES3Type_int.Instance);
		}

		// Fills an existing check object; a stored SourceKey would reach the Skip branch, since
		// this type does not recognise it.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.Buff_SkipMagicCostCheck buff_SkipMagicCostCheck = (MOD.Buff_SkipMagicCostCheck)obj;
			foreach (string text in reader.Properties)
			{
				if (text != null)
				{
					if (!(text == "CompareType"))
					{
						if (!(text == "CompareValue"))
						{
							reader.Skip();
						}
						else
						{
							buff_SkipMagicCostCheck.CompareValue = reader.Read<int>(ES3Type_int.Instance);
						}
					}
					else
					{
						buff_SkipMagicCostCheck.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		// Creates and fills a new MOD.Buff_SkipMagicCostCheck.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.Buff_SkipMagicCostCheck buff_SkipMagicCostCheck = new MOD.Buff_SkipMagicCostCheck();
			this.ReadObject<T>(reader, buff_SkipMagicCostCheck);
			return buff_SkipMagicCostCheck;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// Array converter for MOD.Buff_SkipMagicCostCheck.
	/// </summary>
	public class ES3UserType_MOD_Buff_SkipMagicCostCheckArray : ES3ArrayType
	{
		public ES3UserType_MOD_Buff_SkipMagicCostCheckArray() : base(typeof(MOD.Buff_SkipMagicCostCheck[]), ES3UserType_MOD_Buff_SkipMagicCostCheck.Instance)
		{
			ES3UserType_MOD_Buff_SkipMagicCostCheckArray.Instance = this;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// An integer Id and SourceKey are the saved properties.
	/// </summary>
	[ES3PropertiesAttribute(new string[]
	{
		"Id",
		"SourceKey"
	})]
	[UnityEngine.Scripting.Preserve]
	public class ES3UserType_MOD_Buff_SkipNextAction : ES3ObjectType
	{
		// Registers the converter for MOD.Buff_SkipNextAction.
		public ES3UserType_MOD_Buff_SkipNextAction() : base(typeof(MOD.Buff_SkipNextAction))
		{
			ES3UserType_MOD_Buff_SkipNextAction.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.Buff_SkipNextAction buff_SkipNextAction = (MOD.Buff_SkipNextAction)obj;
			// Id is stored as an int property named "Id".
			writer.WriteProperty("Id", buff_SkipNextAction.Id, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", buff_SkipNextAction.SourceKey, ES3Type_string.Instance);
		}

		// Fills an existing object from the properties named Id and SourceKey.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.Buff_SkipNextAction buff_SkipNextAction = (MOD.Buff_SkipNextAction)obj;
			foreach (string text in reader.Properties)
			{
				if (text != null)
				{
					if (!(text == "Id"))
					{
						if (!(text == "SourceKey"))
						{
							reader.Skip();
						}
						else
						{
							buff_SkipNextAction.SourceKey = reader.Read<string>(ES3Type_string.Instance);
						}
					}
					else
					{
						// Reads Id back as an int, matching the write side.
						buff_SkipNextAction.Id = reader.Read<int>(ES3Type_int.Instance);
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		// Creates and fills a new MOD.Buff_SkipNextAction.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.Buff_SkipNextAction buff_SkipNextAction = new MOD.Buff_SkipNextAction();
			this.ReadObject<T>(reader, buff_SkipNextAction);
			return buff_SkipNextAction;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// Array converter for MOD.Buff_SkipNextAction.
	/// </summary>
	public class ES3UserType_MOD_Buff_SkipNextActionArray : ES3ArrayType
	{
		public ES3UserType_MOD_Buff_SkipNextActionArray() : base(typeof(MOD.Buff_SkipNextAction[]), ES3UserType_MOD_Buff_SkipNextAction.Instance)
		{
			ES3UserType_MOD_Buff_SkipNextActionArray.Instance = this;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// Two flags, a trait id, one nested option and SourceKey are the saved properties.
	/// </summary>
	[ES3PropertiesAttribute(new string[]
	{
		"IsRandom",
		"TraitId",
		"IsSleep",
		"Opt",
		"SourceKey"
	})]
	[UnityEngine.Scripting.Preserve]
	public class ES3UserType_MOD_Buff_SleepOrWakeCrazyTraitOption : ES3ObjectType
	{
		// Registers the converter for MOD.Buff_SleepOrWakeCrazyTraitOption.
		public ES3UserType_MOD_Buff_SleepOrWakeCrazyTraitOption() : base(typeof(MOD.Buff_SleepOrWakeCrazyTraitOption))
		{
			ES3UserType_MOD_Buff_SleepOrWakeCrazyTraitOption.Instance = this;
			this.priority = 1;
		}

		// Writes IsRandom, TraitId and IsSleep, then the nested option Opt and SourceKey.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.Buff_SleepOrWakeCrazyTraitOption buff_SleepOrWakeCrazyTraitOption = (MOD.Buff_SleepOrWakeCrazyTraitOption)obj;
			writer.WriteProperty("IsRandom", buff_SleepOrWakeCrazyTraitOption.IsRandom, ES3Type_bool.Instance);
			writer.WriteProperty("TraitId", buff_SleepOrWakeCrazyTraitOption.TraitId, ES3Type_int.Instance);
			writer.WriteProperty("IsSleep", buff_SleepOrWakeCrazyTraitOption.IsSleep, ES3Type_bool.Instance);
			// Opt is written through the converter for the base option type, so its stored shape
			// is whatever that converter produces.
			writer.WriteProperty("Opt", buff_SleepOrWakeCrazyTraitOption.Opt, ES3UserType_MOD_BaseBuffOption.Instance);
			writer.WriteProperty("SourceKey", buff_SleepOrWakeCrazyTraitOption.SourceKey, ES3Type_string.Instance);
		}

		// Fills an existing object; each of the five names is checked in the same order as in the
		// attribute.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.Buff_SleepOrWakeCrazyTraitOption buff_SleepOrWakeCrazyTraitOption = (MOD.Buff_SleepOrWakeCrazyTraitOption)obj;
			foreach (string text in reader.Properties)
			{
				if (text != null)
				{
					if (!(text == "IsRandom"))
					{
						if (!(text == "TraitId"))
						{
							if (!(text == "IsSleep"))
							{
								if (!(text == "Opt"))
								{
									if (!(text == "SourceKey"))
									{
										reader.Skip();
									}
									else
									{
										buff_SleepOrWakeCrazyTraitOption.SourceKey = reader.Read<string>(ES3Type_string.Instance);
									}
								}
								else
								{
									// Opt is read back through the same base option converter, so
									// it comes back as MOD.BaseBuffOption.
									buff_SleepOrWakeCrazyTraitOption.Opt = reader.Read<MOD.BaseBuffOption>(ES3UserType_MOD_BaseBuffOption.Instance);
								}
							}
							else
							{
								buff_SleepOrWakeCrazyTraitOption.IsSleep = reader.Read<bool>(ES3Type_bool.Instance);
							}
						}
						else
						{
							buff_SleepOrWakeCrazyTraitOption.TraitId = reader.Read<int>(ES3Type_int.Instance);
						}
					}
					else
					{
						buff_SleepOrWakeCrazyTraitOption.IsRandom = reader.Read<bool>(ES3Type_bool.Instance);
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		// Creates and fills a new MOD.Buff_SleepOrWakeCrazyTraitOption.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.Buff_SleepOrWakeCrazyTraitOption buff_SleepOrWakeCrazyTraitOption = new MOD.Buff_SleepOrWakeCrazyTraitOption();
			this.ReadObject<T>(reader, buff_SleepOrWakeCrazyTraitOption);
			return buff_SleepOrWakeCrazyTraitOption;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// Array converter for MOD.Buff_SleepOrWakeCrazyTraitOption.
	/// </summary>
	public class ES3UserType_MOD_Buff_SleepOrWakeCrazyTraitOptionArray : ES3ArrayType
	{
		public ES3UserType_MOD_Buff_SleepOrWakeCrazyTraitOptionArray() : base(typeof(MOD.Buff_SleepOrWakeCrazyTraitOption[]), ES3UserType_MOD_Buff_SleepOrWakeCrazyTraitOption.Instance)
		{
			ES3UserType_MOD_Buff_SleepOrWakeCrazyTraitOptionArray.Instance = this;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// A list of integer ids, an add flag and SourceKey are the saved properties.
	/// </summary>
	[ES3PropertiesAttribute(new string[]
	{
		"BuffList",
		"IsAdd",
		"SourceKey"
	})]
	[UnityEngine.Scripting.Preserve]
	public class ES3UserType_MOD_Buff_SongofHasturOption : ES3ObjectType
	{
		// Registers the converter for MOD.Buff_SongofHasturOption.
		public ES3UserType_MOD_Buff_SongofHasturOption() : base(typeof(MOD.Buff_SongofHasturOption))
		{
			ES3UserType_MOD_Buff_SongofHasturOption.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.Buff_SongofHasturOption buff_SongofHasturOption = (MOD.Buff_SongofHasturOption)obj;
			// The List<int> converter is fetched from ES3TypeMgr on every write.
			writer.WriteProperty("BuffList", buff_SongofHasturOption.BuffList, ES3TypeMgr.GetES3Type(typeof(List<int>)));
			writer.WriteProperty("IsAdd", buff_SongofHasturOption.IsAdd, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", buff_SongofHasturOption.SourceKey, ES3Type_string.Instance);
		}

		// Fills an existing object from BuffList, IsAdd and SourceKey.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.Buff_SongofHasturOption buff_SongofHasturOption = (MOD.Buff_SongofHasturOption)obj;
			foreach (string text in reader.Properties)
			{
				if (text != null)
				{
					if (!(text == "BuffList"))
					{
						if (!(text == "IsAdd"))
						{
							if (!(text == "SourceKey"))
							{
								reader.Skip();
							}
							else
							{
								buff_SongofHasturOption.SourceKey = reader.Read<string>(ES3Type_string.Instance);
							}
						}
						else
						{
							buff_SongofHasturOption.IsAdd = reader.Read<bool>(ES3Type_bool.Instance);
						}
					}
					else
					{
						// BuffList is read as List<int> without an explicit converter; the reader
						// resolves it.
						buff_SongofHasturOption.BuffList = reader.Read<List<int>>();
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		// Creates and fills a new MOD.Buff_SongofHasturOption.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.Buff_SongofHasturOption buff_SongofHasturOption = new MOD.Buff_SongofHasturOption();
			this.ReadObject<T>(reader, buff_SongofHasturOption);
			return buff_SongofHasturOption;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// Array converter for MOD.Buff_SongofHasturOption.
	/// </summary>
	public class ES3UserType_MOD_Buff_SongofHasturOptionArray : ES3ArrayType
	{
		public ES3UserType_MOD_Buff_SongofHasturOptionArray() : base(typeof(MOD.Buff_SongofHasturOption[]), ES3UserType_MOD_Buff_SongofHasturOption.Instance)
		{
			ES3UserType_MOD_Buff_SongofHasturOptionArray.Instance = this;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// Two check flags, their two lists and a Not flag are saved; there is no SourceKey for this
	/// type.
	/// </summary>
	[ES3PropertiesAttribute(new string[]
	{
		"CheckHaveItem",
		"ItemIds",
		"CheckToken",
		"TokenTypes",
		"Not"
	})]
	[UnityEngine.Scripting.Preserve]
	public class ES3UserType_MOD_Buff_StealOrTransferItemCheck : ES3ObjectType
	{
		// Registers the converter for MOD.Buff_StealOrTransferItemCheck.
		public ES3UserType_MOD_Buff_StealOrTransferItemCheck() : base(typeof(MOD.Buff_StealOrTransferItemCheck))
		{
			ES3UserType_MOD_Buff_StealOrTransferItemCheck.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// Writes each flag next to the list it belongs to: CheckHaveItem with ItemIds, and
			// CheckToken with TokenTypes.
			MOD.Buff_StealOrTransferItemCheck buff_StealOrTransferItemCheck = (MOD.Buff_StealOrTransferItemCheck)obj;
			writer.WriteProperty("CheckHaveItem", buff_StealOrTransferItemCheck.CheckHaveItem, ES3Type_bool.Instance);
			writer.WriteProperty("ItemIds", buff_StealOrTransferItemCheck.ItemIds, ES3TypeMgr.GetES3Type(typeof(List<int>)));
			writer.WriteProperty("CheckToken", buff_StealOrTransferItemCheck.CheckToken, ES3Type_bool.Instance);
			// TokenTypes is a list of ERoleExtraAttribute enum values, so its converter is looked
			// up for that list type.
			writer.WriteProperty("TokenTypes", buff_StealOrTransferItemCheck.TokenTypes, ES3TypeMgr.GetES3Type(typeof(List<ERoleExtraAttribute>)));
			writer.WriteProperty("Not", buff_StealOrTransferItemCheck.Not, ES3Type_bool.Instance);
		}

		// Fills an existing check object from the five known names.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.Buff_StealOrTransferItemCheck buff_StealOrTransferItemCheck = (MOD.Buff_StealOrTransferItemCheck)obj;
			foreach (string text in reader.Properties)
			{
				if (text != null)
				{
					if (!(text == "CheckHaveItem"))
					{
						if (!(text == "ItemIds"))
						{
							if (!(text == "CheckToken"))
							{
								if (!(text == "TokenTypes"))
								{
									if (!(text == "Not"))
									{
										reader.Skip();
									}
									else
									{
										buff_StealOrTransferItemCheck.Not = reader.Read<bool>(ES3Type_bool.Instance);
									}
								}
								else
								{
									// TokenTypes is read without an explicit converter, matching
									// the other list reads in this file.
									buff_StealOrTransferItemCheck.TokenTypes = reader.Read<List<ERoleExtraAttribute>>();
								}
							}
							else
							{
								buff_StealOrTransferItemCheck.CheckToken = reader.Read<bool>(ES3Type_bool.Instance);
							}
						}
						else
						{
							buff_StealOrTransferItemCheck.ItemIds = reader.Read<List<int>>();
						}
					}
					else
					{
						buff_StealOrTransferItemCheck.CheckHaveItem = reader.Read<bool>(ES3Type_bool.Instance);
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		// Creates and fills a new MOD.Buff_StealOrTransferItemCheck.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.Buff_StealOrTransferItemCheck buff_StealOrTransferItemCheck = new MOD.Buff_StealOrTransferItemCheck();
			this.ReadObject<T>(reader, buff_StealOrTransferItemCheck);
			return buff_StealOrTransferItemCheck;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// Array converter for MOD.Buff_StealOrTransferItemCheck.
	/// </summary>
	public class ES3UserType_MOD_Buff_StealOrTransferItemCheckArray : ES3ArrayType
	{
		public ES3UserType_MOD_Buff_StealOrTransferItemCheckArray() : base(typeof(MOD.Buff_StealOrTransferItemCheck[]), ES3UserType_MOD_Buff_StealOrTransferItemCheck.Instance)
		{
			ES3UserType_MOD_Buff_StealOrTransferItemCheckArray.Instance = this;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// Two string properties are saved, RecordKey and SourceKey.
	/// </summary>
	[ES3PropertiesAttribute(new string[]
	{
		"RecordKey",
		"SourceKey"
	})]
	[UnityEngine.Scripting.Preserve]
	public class ES3UserType_MOD_Buff_StopSoundOption : ES3ObjectType
	{
		// Registers the converter for MOD.Buff_StopSoundOption.
		public ES3UserType_MOD_Buff_StopSoundOption() : base(typeof(MOD.Buff_StopSoundOption))
		{
			ES3UserType_MOD_Buff_StopSoundOption.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.Buff_StopSoundOption buff_StopSoundOption = (MOD.Buff_StopSoundOption)obj;
			// RecordKey and SourceKey are both strings but are stored under separate names, so
			// neither overwrites the other.
			writer.WriteProperty("RecordKey", buff_StopSoundOption.RecordKey, ES3Type_string.Instance);
			writer.WriteProperty("SourceKey", buff_StopSoundOption.SourceKey, ES3Type_string.Instance);
		}

		// Fills an existing object, matching RecordKey and SourceKey by name.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.Buff_StopSoundOption buff_StopSoundOption = (MOD.Buff_StopSoundOption)obj;
			foreach (string text in reader.Properties)
			{
				if (text != null)
				{
					if (!(text == "RecordKey"))
					{
						if (!(text == "SourceKey"))
						{
							reader.Skip();
						}
						else
						{
							buff_StopSoundOption.SourceKey = reader.Read<string>(ES3Type_string.Instance);
						}
					}
					else
					{
						// RecordKey is read with the string converter, as it was written.
						buff_StopSoundOption.RecordKey = reader.Read<string>(ES3Type_string.Instance);
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		// Creates and fills a new MOD.Buff_StopSoundOption.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.Buff_StopSoundOption buff_StopSoundOption = new MOD.Buff_StopSoundOption();
			this.ReadObject<T>(reader, buff_StopSoundOption);
			return buff_StopSoundOption;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// Array converter for MOD.Buff_StopSoundOption.
	/// </summary>
	public class ES3UserType_MOD_Buff_StopSoundOptionArray : ES3ArrayType
	{
		public ES3UserType_MOD_Buff_StopSoundOptionArray() : base(typeof(MOD.Buff_StopSoundOption[]), ES3UserType_MOD_Buff_StopSoundOption.Instance)
		{
			ES3UserType_MOD_Buff_StopSoundOptionArray.Instance = this;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// SourceKey is the only saved property, as with the shattered-memory converter above.
	/// </summary>
	[ES3PropertiesAttribute(new string[]
	{
		"SourceKey"
	})]
	[UnityEngine.Scripting.Preserve]
	public class ES3UserType_MOD_Buff_StrickBackOption : ES3ObjectType
	{
		// Registers the converter for MOD.Buff_StrickBackOption.
		public ES3UserType_MOD_Buff_StrickBackOption() : base(typeof(MOD.Buff_StrickBackOption))
		{
			ES3UserType_MOD_Buff_StrickBackOption.Instance = this;
			this.priority = 1;
		}

		// Writes only SourceKey.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.Buff_StrickBackOption buff_StrickBackOption = (MOD.Buff_StrickBackOption)obj;
			writer.WriteProperty("SourceKey", buff_StrickBackOption.SourceKey, ES3Type_string.Instance);
		}

		// Fills an existing object; every stored property other than SourceKey is skipped.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.Buff_StrickBackOption buff_StrickBackOption = (MOD.Buff_StrickBackOption)obj;
			foreach (string text in reader.Properties)
			{
				// A plain equality test also sends a null name to the Skip branch, so no separate
				// null check is needed.
				if (text == "SourceKey")
				{
					buff_StrickBackOption.SourceKey = reader.Read<string>(ES3Type_string.Instance);
				}
				else
				{
					reader.Skip();
				}
			}
		}

		// Creates and fills a new MOD.Buff_StrickBackOption.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.Buff_StrickBackOption buff_StrickBackOption = new MOD.Buff_StrickBackOption();
			this.ReadObject<T>(reader, buff_StrickBackOption);
			return buff_StrickBackOption;
		}

		public static ES3Type Instance;
	}

	/// <summary>
	/// Array converter for MOD.Buff_StrickBackOption, the last pair in this file.
	/// </summary>
	public class ES3UserType_MOD_Buff_StrickBackOptionArray : ES3ArrayType
	{
		/// <summary>
		/// As with every array converter here, the element converter's Instance must already be set
		/// when this runs.
		/// </summary>
		public ES3UserType_MOD_Buff_StrickBackOptionArray() : base(typeof(MOD.Buff_StrickBackOption[]), ES3UserType_MOD_Buff_StrickBackOption.Instance)
		{
			ES3UserType_MOD_Buff_StrickBackOptionArray.Instance = this;
		}

		public static ES3Type Instance;
	}
}
