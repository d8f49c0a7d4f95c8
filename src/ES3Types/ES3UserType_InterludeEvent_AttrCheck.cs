/*
 * Persists InterludeEvent.AttrCheck with Easy Save 3 as six named entries: five enums and the int
 * CheckValue. This handler writes and reads no _baseKey, so an entry of that name in the data is
 * skipped. ReadObject assigns values by matching names, and the one-argument form fills a new
 * instance. An array handler wraps this element handler.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's code stripping from removing this class.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CompareType", "CheckType", "SkillType", "Extra", "HeroAttr", "CheckValue")]
	public class ES3UserType_InterludeEvent_AttrCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_InterludeEvent_AttrCheck() : base(typeof(InterludeEvent.AttrCheck)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (InterludeEvent.AttrCheck)obj;
			
			// The five enum fields share ES3Type_enum.Instance; on load each field's concrete enum
			// type comes from the generic argument in its read case.
			writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
			writer.WriteProperty("CheckType", instance.CheckType, ES3Type_enum.Instance);
			writer.WriteProperty("SkillType", instance.SkillType, ES3Type_enum.Instance);
			writer.WriteProperty("Extra", instance.Extra, ES3Type_enum.Instance);
			writer.WriteProperty("HeroAttr", instance.HeroAttr, ES3Type_enum.Instance);
			// CheckValue is the only non-enum value and uses the int handler on both sides.
			writer.WriteProperty("CheckValue", instance.CheckValue, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (InterludeEvent.AttrCheck)obj;
			// For example, data holding HeroAttr, CheckValue and _baseKey sets the first two and
			// skips _baseKey, because no case handles that name.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "CompareType":
						instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
						break;
					case "CheckType":
						instance.CheckType = reader.Read<MOD.ERoleDataChangeType>(ES3Type_enum.Instance);
						break;
					case "SkillType":
						instance.SkillType = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "Extra":
						instance.Extra = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "HeroAttr":
						instance.HeroAttr = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "CheckValue":
						instance.CheckValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						// Skip consumes the value so the following name is read correctly.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new InterludeEvent.AttrCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_InterludeEvent_AttrCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on the element handler's Instance being set before this constructor runs.
		/// </summary>
		public ES3UserType_InterludeEvent_AttrCheckArray() : base(typeof(InterludeEvent.AttrCheck[]), ES3UserType_InterludeEvent_AttrCheck.Instance)
		{
			Instance = this;
		}
	}
}
