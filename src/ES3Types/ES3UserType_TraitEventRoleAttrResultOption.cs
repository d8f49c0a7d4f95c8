/*
 * Serializes MOD.TraitEvent.RoleAttrResultOption, which has three enum selectors, the bool IsAdd,
 * and a list of BaseTraitOption entries stored in Funcs. The enums and the bool use fixed
 * serializer instances, while the list's serializer is looked up from its generic type. Reading
 * creates a new object and assigns each recognised property as it appears, skipping the rest.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CheckAttr", "CheckSkill", "CheckEx", "IsAdd", "Funcs")]
	public class ES3UserType_MOD_TraitEvent_RoleAttrResultOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_RoleAttrResultOption() : base(typeof(MOD.TraitEvent.RoleAttrResultOption))
		{
			Instance = this;
			priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.RoleAttrResultOption)obj;
			
			// CheckAttr, CheckSkill and CheckEx all go through the generic enum serializer. Each
			// read case names the concrete enum so the value converts back correctly.
			writer.WriteProperty("CheckAttr", instance.CheckAttr, ES3Type_enum.Instance);
			writer.WriteProperty("CheckSkill", instance.CheckSkill, ES3Type_enum.Instance);
			writer.WriteProperty("CheckEx", instance.CheckEx, ES3Type_enum.Instance);
			writer.WriteProperty("IsAdd", instance.IsAdd, ES3Type_bool.Instance);
			// The list's ES3 type is resolved from List of BaseTraitOption on every write rather
			// than held in a static field.
			writer.WriteProperty("Funcs", instance.Funcs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.TraitEvent.BaseTraitOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.RoleAttrResultOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CheckAttr":
						instance.CheckAttr = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "CheckSkill":
						instance.CheckSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "CheckEx":
						instance.CheckEx = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "IsAdd":
						instance.IsAdd = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Funcs":
						// No serializer is passed here, so the reader resolves one from the
						// generic type argument, which matches the type used when writing.
						instance.Funcs = reader.Read<System.Collections.Generic.List<MOD.TraitEvent.BaseTraitOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.RoleAttrResultOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_RoleAttrResultOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is captured from RoleAttrResultOption's static Instance and is
		/// null if that type has not been constructed.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_RoleAttrResultOptionArray() : base(typeof(MOD.TraitEvent.RoleAttrResultOption[]), ES3UserType_MOD_TraitEvent_RoleAttrResultOption.Instance)
		{
			Instance = this;
		}
	}
}
