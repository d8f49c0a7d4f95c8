/*
 * Saves and loads MOD.ItemAffixData, which is the element type of the two affix lists that the
 * ItemData serializer writes. All seven members are written by name: the flag and level through
 * the bool and int serializers, both affix kinds through the shared enum serializer, and three
 * enum lists through serializers looked up from the type manager. ReadObject matches each stored
 * name to a member, skips unknown names and leaves members the data does not mention untouched.
 */
using System;
using ES3Types;
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"IsStatic","StaticAffixType","DynamicAffixType","Level","Attr","Skill","ExtraAttr"})]
	public class ES3UserType_MOD_ItemAffixData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_ItemAffixData() : base(typeof(MOD.ItemAffixData))
		{ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.ItemAffixData)obj;
			
			// IsStatic
			writer.WriteProperty("IsStatic", instance.IsStatic, ES3Type_bool.Instance);
			
			// StaticAffixType
			writer.WriteProperty("StaticAffixType", instance.StaticAffixType, ES3Type_enum.Instance);
			
			// DynamicAffixType
			writer.WriteProperty("DynamicAffixType", instance.DynamicAffixType, ES3Type_enum.Instance);
			
			// Level
			writer.WriteProperty("Level", instance.Level, ES3Type_int.Instance);
			
		
			// Attr
			writer.WriteProperty("Attr", instance.Attr, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<EHeroAttribute>)));
			
		
			// Skill
			writer.WriteProperty("Skill", instance.Skill, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.EExploreSkill>)));
			
		
			// ExtraAttr
			writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ERoleExtraAttribute>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.ItemAffixData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsStatic":
						instance.IsStatic = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					// The shared enum serializer reads the value, and the generic argument of
					// Read<T> supplies the target enum, here EItemStaticAffixType. The dynamic
					// kind below uses EItemDynamicAffixType the same way.
					case "StaticAffixType":
						instance.StaticAffixType = reader.Read<EItemStaticAffixType>(ES3Type_enum.Instance);
						break;
					case "DynamicAffixType":
						instance.DynamicAffixType = reader.Read<EItemDynamicAffixType>(ES3Type_enum.Instance);
						break;
					case "Level":
						instance.Level = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Attr":
						// Lists are read without an explicit serializer. The reader resolves one
						// for List<EHeroAttribute> itself, which matches the type-manager lookup
						// used when writing.
						instance.Attr = reader.Read<System.Collections.Generic.List<EHeroAttribute>>();
						break;
					case "Skill":
						instance.Skill = reader.Read<System.Collections.Generic.List<GamePlayEvent.EExploreSkill>>();
						break;
					case "ExtraAttr":
						instance.ExtraAttr = reader.Read<System.Collections.Generic.List<ERoleExtraAttribute>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A fresh MOD.ItemAffixData supplies the starting values, so a stored record that
			// lacks, say, Level keeps whatever that constructor sets.
			var instance = new MOD.ItemAffixData();
			ReadObject<T>(reader, instance);
			return instance;
		}

	}


	public class ES3UserType_MOD_ItemAffixDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_ItemAffixDataArray() : base(typeof(MOD.ItemAffixData[]), ES3UserType_MOD_ItemAffixData.Instance)
		{
			Instance = this;
		}
	}
}
