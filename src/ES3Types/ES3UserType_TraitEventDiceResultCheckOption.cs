/*
 * Writes and restores MOD.TraitEvent.DiceResultCheckOption, which combines four enum fields, a
 * nested ResultTraitFuncData object, and a dictionary from EDiceResult to lists of
 * BaseTraitOption. The enums and the nested object use fixed serializer instances. The
 * dictionary's serializer is looked up from its full generic type through ES3TypeMgr. Reading
 * builds a new object and assigns each recognised property as it appears.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CheckType", "CheckSkill", "CheckAttr", "CheckExtraAttr", "ConfigResultFuncs", "ResultFuncs")]
	public class ES3UserType_MOD_TraitEvent_DiceResultCheckOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_DiceResultCheckOption() : base(typeof(MOD.TraitEvent.DiceResultCheckOption))
		{
			Instance = this;
			priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.DiceResultCheckOption)obj;
			
			writer.WriteProperty("CheckType", instance.CheckType, ES3Type_enum.Instance);
			writer.WriteProperty("CheckSkill", instance.CheckSkill, ES3Type_enum.Instance);
			writer.WriteProperty("CheckAttr", instance.CheckAttr, ES3Type_enum.Instance);
			writer.WriteProperty("CheckExtraAttr", instance.CheckExtraAttr, ES3Type_enum.Instance);
			// This uses the ResultTraitFuncData user type's static Instance, so that serializer
			// must be constructed before this write runs.
			writer.WriteProperty("ConfigResultFuncs", instance.ConfigResultFuncs, ES3UserType_MOD_ResultTraitFuncData.Instance);
			// The dictionary's ES3 type is resolved from its constructed generic type on every
			// write. Its keys are enum values and its values are lists of options.
			writer.WriteProperty("ResultFuncs", instance.ResultFuncs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.Dictionary<EDiceResult, System.Collections.Generic.List<MOD.TraitEvent.BaseTraitOption>>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.DiceResultCheckOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CheckType":
						instance.CheckType = reader.Read<EDiceValueType>(ES3Type_enum.Instance);
						break;
					case "CheckSkill":
						instance.CheckSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "CheckAttr":
						instance.CheckAttr = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "CheckExtraAttr":
						instance.CheckExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "ConfigResultFuncs":
						// This reads back through the same user type that wrote the property, so
						// the nested layout is defined by that serializer.
						instance.ConfigResultFuncs = reader.Read<MOD.ResultTraitFuncData>(ES3UserType_MOD_ResultTraitFuncData.Instance);
						break;
					case "ResultFuncs":
						// No serializer is passed here, so the reader resolves one from the
						// generic type argument. That is the same dictionary type looked up on the
						// write side.
						instance.ResultFuncs = reader.Read<System.Collections.Generic.Dictionary<EDiceResult, System.Collections.Generic.List<MOD.TraitEvent.BaseTraitOption>>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.DiceResultCheckOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_DiceResultCheckOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is captured at construction and is null if
		/// DiceResultCheckOption's type has not been built yet.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_DiceResultCheckOptionArray() : base(typeof(MOD.TraitEvent.DiceResultCheckOption[]), ES3UserType_MOD_TraitEvent_DiceResultCheckOption.Instance)
		{
			Instance = this;
		}
	}
}
