/*
 * Saves and loads MOD.ThrowItemInfoData with Easy Save 3, writing each of its twenty-one fields as
 * a named property and reading them back by name. WriteObject pairs every field with the
 * serializer for its type. The two-argument ReadObject fills an object that already exists, and
 * the one-argument ReadObject builds a fresh object and passes it to that overload. The companion
 * array type handles ThrowItemInfoData[] by reusing this serializer's static Instance for each
 * element.
 */
namespace ES3Types
{
	/// <summary>
	/// PreserveAttribute keeps Unity's code stripping from removing this class in builds. Each
	/// string in the property list must match the keys used in WriteObject and ReadObject below.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"CanThrowOnNoCharge", "PlayThrowAnim", "ThrowAnimtorName", "ThrowSpriteAnimName", "DiceCheckType", "ResultCheckType", "ExploreSkill", "UseTag", "LimitType", "TargetSelect", "CanSelectDeathRole", "TargetFilter", "FxPath", "PointType", "AudioClip", "UsageCheck", "ConfigResultFuncs", "ResultFuncs", "EnableOverrideDesc", "OverrideDesc", "IgnoreInfoDesc"})]
	public class ES3UserType_MOD_ThrowItemInfoData : ES3ObjectType
	{
		// Assigned by the constructor and read by other serializers, including the array type
		// below, to reach this one; it stays null until an object of this class has been
		// constructed.
		public static ES3Type Instance;

		public ES3UserType_MOD_ThrowItemInfoData() : base(typeof(MOD.ThrowItemInfoData)){Instance = this; priority = 1;}

		// Fields are written in a fixed order, but reading matches by name, so this order can
		// change without breaking data already saved.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.ThrowItemInfoData)obj;
			
			writer.WriteProperty("CanThrowOnNoCharge", instance.CanThrowOnNoCharge, ES3Type_bool.Instance);
			writer.WriteProperty("PlayThrowAnim", instance.PlayThrowAnim, ES3Type_bool.Instance);
			// The key keeps this exact spelling because ReadObject matches stored data on the same
			// string. A different key would send the stored value to the default branch and leave
			// the field unset.
			writer.WriteProperty("ThrowAnimtorName", instance.ThrowAnimtorName, ES3Type_string.Instance);
			writer.WriteProperty("ThrowSpriteAnimName", instance.ThrowSpriteAnimName, ES3Type_string.Instance);
			// Every enum field goes through the shared ES3Type_enum serializer; on read, the
			// concrete enum type comes from the generic argument, for example MOD.EDiceCheckType.
			writer.WriteProperty("DiceCheckType", instance.DiceCheckType, ES3Type_enum.Instance);
			writer.WriteProperty("ResultCheckType", instance.ResultCheckType, ES3Type_enum.Instance);
			writer.WriteProperty("ExploreSkill", instance.ExploreSkill, ES3Type_enum.Instance);
			writer.WriteProperty("UseTag", instance.UseTag, ES3Type_enum.Instance);
			writer.WriteProperty("LimitType", instance.LimitType, ES3Type_enum.Instance);
			writer.WriteProperty("TargetSelect", instance.TargetSelect, ES3Type_enum.Instance);
			writer.WriteProperty("CanSelectDeathRole", instance.CanSelectDeathRole, ES3Type_bool.Instance);
			writer.WriteProperty("TargetFilter", instance.TargetFilter, ES3UserType_BattleSkillEvent_BattleRoleFilter.Instance);
			writer.WriteProperty("FxPath", instance.FxPath, ES3Type_string.Instance);
			writer.WriteProperty("PointType", instance.PointType, ES3Type_enum.Instance);
			writer.WriteProperty("AudioClip", instance.AudioClip, ES3UserType_AudioClipData.Instance);
			// Collection serializers are looked up from ES3TypeMgr by their closed generic type on
			// each write. ReadObject reads the same fields with reader.Read<T>() and no explicit
			// serializer.
			writer.WriteProperty("UsageCheck", instance.UsageCheck, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ItemEvent.BaseItemCheck>)));
			writer.WriteProperty("ConfigResultFuncs", instance.ConfigResultFuncs, ES3UserType_MOD_ResultItemFuncData.Instance);
			writer.WriteProperty("ResultFuncs", instance.ResultFuncs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.Dictionary<EDiceResult, System.Collections.Generic.List<MOD.ItemBaseOption>>)));
			writer.WriteProperty("EnableOverrideDesc", instance.EnableOverrideDesc, ES3Type_bool.Instance);
			writer.WriteProperty("OverrideDesc", instance.OverrideDesc, ES3UserType_LocalizationItemKeyData.Instance);
			writer.WriteProperty("IgnoreInfoDesc", instance.IgnoreInfoDesc, ES3Type_bool.Instance);
		}

		// Fields whose names are absent from the data keep whatever value obj already had.
		// Example: data holding only FxPath and IgnoreInfoDesc changes those two fields and leaves
		// the other nineteen as they were.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.ThrowItemInfoData)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CanThrowOnNoCharge":
						instance.CanThrowOnNoCharge = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "PlayThrowAnim":
						instance.PlayThrowAnim = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ThrowAnimtorName":
						instance.ThrowAnimtorName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ThrowSpriteAnimName":
						instance.ThrowSpriteAnimName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "DiceCheckType":
						instance.DiceCheckType = reader.Read<MOD.EDiceCheckType>(ES3Type_enum.Instance);
						break;
					case "ResultCheckType":
						instance.ResultCheckType = reader.Read<MOD.EDiceResultCheckType>(ES3Type_enum.Instance);
						break;
					case "ExploreSkill":
						instance.ExploreSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "UseTag":
						instance.UseTag = reader.Read<MOD.EItemUseTag>(ES3Type_enum.Instance);
						break;
					case "LimitType":
						instance.LimitType = reader.Read<MOD.ItemInfoData.EUseLimit>(ES3Type_enum.Instance);
						break;
					case "TargetSelect":
						instance.TargetSelect = reader.Read<ETargetSelect>(ES3Type_enum.Instance);
						break;
					case "CanSelectDeathRole":
						instance.CanSelectDeathRole = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TargetFilter":
						instance.TargetFilter = reader.Read<BattleSkillEvent.BattleRoleFilter>(ES3UserType_BattleSkillEvent_BattleRoleFilter.Instance);
						break;
					case "FxPath":
						instance.FxPath = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "PointType":
						instance.PointType = reader.Read<ERolePointType>(ES3Type_enum.Instance);
						break;
					case "AudioClip":
						instance.AudioClip = reader.Read<AudioClipData>(ES3UserType_AudioClipData.Instance);
						break;
					case "UsageCheck":
						instance.UsageCheck = reader.Read<System.Collections.Generic.List<ItemEvent.BaseItemCheck>>();
						break;
					case "ConfigResultFuncs":
						instance.ConfigResultFuncs = reader.Read<MOD.ResultItemFuncData>(ES3UserType_MOD_ResultItemFuncData.Instance);
						break;
					case "ResultFuncs":
						instance.ResultFuncs = reader.Read<System.Collections.Generic.Dictionary<EDiceResult, System.Collections.Generic.List<MOD.ItemBaseOption>>>();
						break;
					case "EnableOverrideDesc":
						instance.EnableOverrideDesc = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "OverrideDesc":
						instance.OverrideDesc = reader.Read<LocalizationItemKeyData>(ES3UserType_LocalizationItemKeyData.Instance);
						break;
					case "IgnoreInfoDesc":
						instance.IgnoreInfoDesc = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					// Unknown names are skipped so that the reader moves past their values, and
					// data written with extra or renamed properties still loads the remaining
					// fields.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Builds a new object with its parameterless constructor, so any property missing from the
		// data keeps that constructor's default, then fills it through the two-argument overload.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.ThrowItemInfoData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_ThrowItemInfoDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_MOD_ThrowItemInfoData.Instance at construction time, so that
		/// serializer must already exist for the array to get a non-null element serializer.
		/// </summary>
		public ES3UserType_MOD_ThrowItemInfoDataArray() : base(typeof(MOD.ThrowItemInfoData[]), ES3UserType_MOD_ThrowItemInfoData.Instance)
		{
			Instance = this;
		}
	}
}
