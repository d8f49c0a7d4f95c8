/*
 * Saves and loads MOD.TraitEvent.GrowUpOption, which has two enum fields, SkillType and RoleExtra,
 * and the string GrowUpStr. Writing emits all three. Reading walks the stream's property names,
 * assigns the matching field and skips the rest, so a property missing from the save keeps the
 * constructor's value.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SkillType", "RoleExtra", "GrowUpStr")]
	public class ES3UserType_MOD_TraitEvent_GrowUpOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_GrowUpOption() : base(typeof(MOD.TraitEvent.GrowUpOption))
		{
			Instance = this;
			priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.GrowUpOption)obj;
			
			// SkillType is a GamePlayEvent.EExploreSkill and RoleExtra is an ERoleExtraAttribute.
			// Both share the generic enum serializer, so the read cases must name each concrete
			// type.
			writer.WriteProperty("SkillType", instance.SkillType, ES3Type_enum.Instance);
			writer.WriteProperty("RoleExtra", instance.RoleExtra, ES3Type_enum.Instance);
			// GrowUpStr is stored as a plain string. No parsing or checking happens here.
			writer.WriteProperty("GrowUpStr", instance.GrowUpStr, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.GrowUpOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SkillType":
						instance.SkillType = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "RoleExtra":
						instance.RoleExtra = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "GrowUpStr":
						instance.GrowUpStr = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unrecognised names are skipped so the reader stays on the property
					// boundaries.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.GrowUpOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_GrowUpOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type comes from GrowUpOption's static Instance and has to be constructed
		/// before this array type.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_GrowUpOptionArray() : base(typeof(MOD.TraitEvent.GrowUpOption[]), ES3UserType_MOD_TraitEvent_GrowUpOption.Instance)
		{
			Instance = this;
		}
	}
}
