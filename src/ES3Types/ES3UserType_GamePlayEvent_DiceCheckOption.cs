/*
 * Serializes DiceCheckOption for ES3. WriteObject writes eighteen named properties: enums go
 * through ES3Type_enum, flags through ES3Type_bool, the two result lists through a type looked up
 * at write time, and ConfigResultFuncs through its own user type. ReadObject loops over the
 * stream's properties, assigns each known one and skips the others. The creating overload builds a
 * fresh DiceCheckOption before delegating to it.
 */
using System.Collections.Generic;
using ES3Internal;
using GamePlayEvent;
using MOD;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's code stripping from removing this class, since nothing here calls its
	/// constructor directly; the property list matches the names handled below.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties("CheckAttr", "CheckSkillId", "CheckExtraId", "NeedSkillPoint", "PassSkillPoint", "CheckDifficulty", "IgnoreGreatResult", "CanUseLuck", "EnableSelectRole", "EnableGlobalCheck", "EnableAloneMultiple", "DisableResultFuncs", "IsPseudorandom", "PseudorandomResultList", "AgainSamePseudorandomResult", "AgainPseudorandomResultList", "ConfigResultFuncs", "_baseKey", "ResultFuncs")]
	public class ES3UserType_GamePlayEvent_DiceCheckOption : ES3ObjectType
	{
		/// <summary>
		/// Set by the constructor; the array type below reads it as its element serializer.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_DiceCheckOption() : base(typeof(DiceCheckOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var option = (DiceCheckOption)obj;
			writer.WriteProperty("CheckAttr", option.CheckAttr, ES3Type_enum.Instance);
			writer.WriteProperty("CheckSkillId", option.CheckSkillId, ES3Type_enum.Instance);
			writer.WriteProperty("CheckExtraId", option.CheckExtraId, ES3Type_enum.Instance);
			writer.WriteProperty("NeedSkillPoint", option.NeedSkillPoint, ES3Type_bool.Instance);
			// PassSkillPoint is written as a plain int. The [Range(1, 29)] on the field only
			// guides the inspector, so any int round-trips unchanged.
			writer.WriteProperty("PassSkillPoint", option.PassSkillPoint, ES3Type_int.Instance);
			writer.WriteProperty("CheckDifficulty", option.CheckDifficulty, ES3Type_enum.Instance);
			writer.WriteProperty("IgnoreGreatResult", option.IgnoreGreatResult, ES3Type_bool.Instance);
			writer.WriteProperty("CanUseLuck", option.CanUseLuck, ES3Type_bool.Instance);
			writer.WriteProperty("EnableSelectRole", option.EnableSelectRole, ES3Type_bool.Instance);
			writer.WriteProperty("EnableGlobalCheck", option.EnableGlobalCheck, ES3Type_bool.Instance);
			writer.WriteProperty("EnableAloneMultiple", option.EnableAloneMultiple, ES3Type_bool.Instance);
			writer.WriteProperty("DisableResultFuncs", option.DisableResultFuncs, ES3Type_bool.Instance);
			writer.WriteProperty("IsPseudorandom", option.IsPseudorandom, ES3Type_bool.Instance);
			// ES3TypeMgr.GetES3Type resolves the ES3Type for List<EDiceResult> on each write,
			// while the read side leaves the lookup to the reader's generic argument.
			writer.WriteProperty("PseudorandomResultList", option.PseudorandomResultList, ES3TypeMgr.GetES3Type(typeof(List<EDiceResult>)));
			writer.WriteProperty("AgainSamePseudorandomResult", option.AgainSamePseudorandomResult, ES3Type_bool.Instance);
			writer.WriteProperty("AgainPseudorandomResultList", option.AgainPseudorandomResultList, ES3TypeMgr.GetES3Type(typeof(List<EDiceResult>)));
			// ConfigResultFuncs goes through ES3UserType_MOD_ResultFuncData's static Instance, the
			// same one used on read.
			writer.WriteProperty("ConfigResultFuncs", option.ConfigResultFuncs, ES3UserType_MOD_ResultFuncData.Instance);
			writer.WriteProperty("_baseKey", option._baseKey, ES3Type_string.Instance);
		}

		/// <summary>
		/// Fills an existing object, and properties missing from the data keep their current
		/// values. On a freshly created option, PassSkillPoint stays 2 and both pseudorandom lists
		/// stay null.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var option = (DiceCheckOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "CheckAttr":
						option.CheckAttr = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "CheckSkillId":
						option.CheckSkillId = reader.Read<EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "CheckExtraId":
						option.CheckExtraId = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "NeedSkillPoint":
						option.NeedSkillPoint = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "PassSkillPoint":
						option.PassSkillPoint = reader.Read<int>(ES3Type_int.Instance);
						break;
					case "CheckDifficulty":
						option.CheckDifficulty = reader.Read<EDiceResult>(ES3Type_enum.Instance);
						break;
					case "IgnoreGreatResult":
						option.IgnoreGreatResult = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "CanUseLuck":
						option.CanUseLuck = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "EnableSelectRole":
						option.EnableSelectRole = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "EnableGlobalCheck":
						option.EnableGlobalCheck = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "EnableAloneMultiple":
						option.EnableAloneMultiple = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "DisableResultFuncs":
						option.DisableResultFuncs = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "IsPseudorandom":
						option.IsPseudorandom = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "PseudorandomResultList":
						option.PseudorandomResultList = reader.Read<List<EDiceResult>>();
						break;
					case "AgainSamePseudorandomResult":
						option.AgainSamePseudorandomResult = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "AgainPseudorandomResultList":
						option.AgainPseudorandomResultList = reader.Read<List<EDiceResult>>();
						break;
					case "ConfigResultFuncs":
						option.ConfigResultFuncs = reader.Read<ResultFuncData>(ES3UserType_MOD_ResultFuncData.Instance);
						break;
					case "_baseKey":
						option._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					// ResultFuncs is read into a Dictionary keyed by EDiceResult but is not
					// written by WriteObject, so data from that method leaves it null.
					case "ResultFuncs":
						option.ResultFuncs = reader.Read<Dictionary<EDiceResult, List<IOptionFunction>>>();
						break;
					// reader.Skip consumes the value of an unrecognised property so the loop can
					// continue with the next name.
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Parameterless construction applies the field initializers, for example CheckDifficulty =
		/// EDiceResult.None and IgnoreGreatResult = false, before any stored value overrides them.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var option = new DiceCheckOption();
			ReadObject<T>(reader, option);
			return option;
		}
	}

	public class ES3UserType_GamePlayEvent_DiceCheckOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is taken from the option type's Instance when this array type is
		/// built, so construction order decides whether it is set.
		/// </summary>
		public ES3UserType_GamePlayEvent_DiceCheckOptionArray() : base(typeof(DiceCheckOption[]), ES3UserType_GamePlayEvent_DiceCheckOption.Instance)
		{
			Instance = this;
		}
	}
}
