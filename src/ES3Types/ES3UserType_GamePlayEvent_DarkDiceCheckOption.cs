/*
 * Converts DarkDiceCheckOption objects to and from ES3 data, with one named property per field.
 * WriteObject emits eight properties, each through an explicit ES3Type. ReadObject walks whatever
 * properties the stream holds, sets the matching field and skips the rest. The creating overload
 * builds a fresh option and hands it to the filling overload. The array type below takes this
 * class's static Instance as its element serializer.
 */
using System.Collections.Generic;
using ES3Internal;
using GamePlayEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties("Target_Role", "CheckSkill", "CheckAttr", "CheckDialogSkill", "CheckDifficulty", "ConfigSuccessOpts", "ConfigFailOpts", "_baseKey", "SuccessOpts", "FailOpts")]
	public class ES3UserType_GamePlayEvent_DarkDiceCheckOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_DarkDiceCheckOption() : base(typeof(DarkDiceCheckOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var option = (DarkDiceCheckOption)obj;
			writer.WriteProperty("Target_Role", option.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("CheckSkill", option.CheckSkill, ES3Type_enum.Instance);
			writer.WriteProperty("CheckAttr", option.CheckAttr, ES3Type_enum.Instance);
			writer.WriteProperty("CheckDialogSkill", option.CheckDialogSkill, ES3Type_enum.Instance);
			writer.WriteProperty("CheckDifficulty", option.CheckDifficulty, ES3Type_enum.Instance);
			writer.WriteProperty("ConfigSuccessOpts", option.ConfigSuccessOpts, ES3TypeMgr.GetES3Type(typeof(List<BaseOption>)));
			writer.WriteProperty("ConfigFailOpts", option.ConfigFailOpts, ES3TypeMgr.GetES3Type(typeof(List<BaseOption>)));
			writer.WriteProperty("_baseKey", option._baseKey, ES3Type_string.Instance);
		}

		/// <summary>
		/// Properties are handled in stream order, and a property absent from the data leaves its
		/// field unchanged. On a freshly created option, CheckSkill therefore stays
		/// EExploreSkill.None and ConfigSuccessOpts stays an empty list.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var option = (DarkDiceCheckOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "Target_Role":
						option.Target_Role = reader.Read<TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "CheckSkill":
						option.CheckSkill = reader.Read<EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "CheckAttr":
						option.CheckAttr = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "CheckDialogSkill":
						option.CheckDialogSkill = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "CheckDifficulty":
						option.CheckDifficulty = reader.Read<EDiceResult>(ES3Type_enum.Instance);
						break;
					case "ConfigSuccessOpts":
						option.ConfigSuccessOpts = reader.Read<List<BaseOption>>();
						break;
					case "ConfigFailOpts":
						option.ConfigFailOpts = reader.Read<List<BaseOption>>();
						break;
					case "_baseKey":
						option._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					// SuccessOpts and FailOpts appear only on the read side: WriteObject does not
					// emit them, so data it produced leaves both at null.
					case "SuccessOpts":
						option.SuccessOpts = reader.Read<List<IOptionFunction>>();
						break;
					case "FailOpts":
						option.FailOpts = reader.Read<List<IOptionFunction>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Uses the parameterless constructor, so field initializers supply the defaults for any
		/// property the data lacks.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var option = new DarkDiceCheckOption();
			ReadObject<T>(reader, option);
			return option;
		}
	}

	public class ES3UserType_GamePlayEvent_DarkDiceCheckOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element type's static Instance when this array type is constructed; if the
		/// element type has not been built yet, that value is null.
		/// </summary>
		public ES3UserType_GamePlayEvent_DarkDiceCheckOptionArray() : base(typeof(DarkDiceCheckOption[]), ES3UserType_GamePlayEvent_DarkDiceCheckOption.Instance)
		{
			Instance = this;
		}
	}
}
