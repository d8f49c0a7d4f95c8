/*
 * Converts RoleSkillOverrideNode to and from Easy Save 3 data: a skill enum, an int RelationId, a
 * flag, the nested ConfigResultFuncs and the ResultFuncs dictionary. WriteObject emits the five
 * fields under fixed names. ReadObject sets each field whose name it finds and skips any other
 * name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"SkillType", "RelationId", "IsUnableDefaultEffect", "ConfigResultFuncs", "ResultFuncs"})]
	public class ES3UserType_RoleSkillOverrideNode : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RoleSkillOverrideNode() : base(typeof(RoleSkillOverrideNode))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (RoleSkillOverrideNode)obj;
			
			writer.WriteProperty("SkillType", instance.SkillType, ES3Type_enum.Instance);
			writer.WriteProperty("RelationId", instance.RelationId, ES3Type_int.Instance);
			writer.WriteProperty("IsUnableDefaultEffect", instance.IsUnableDefaultEffect, ES3Type_bool.Instance);
			// ConfigResultFuncs is handed to the shared Instance of the MOD.ResultFuncData
			// serializer, which must already be set when this runs.
			writer.WriteProperty("ConfigResultFuncs", instance.ConfigResultFuncs, ES3UserType_MOD_ResultFuncData.Instance);
			// ResultFuncs maps each global::EDiceResult to a list of GamePlayEvent.BaseOption, and
			// its serializer is looked up from ES3TypeMgr by that full closed type. The global::
			// prefix makes EDiceResult resolve from the root namespace rather than from ES3Types.
			writer.WriteProperty("ResultFuncs", instance.ResultFuncs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.Dictionary<global::EDiceResult, System.Collections.Generic.List<GamePlayEvent.BaseOption>>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (RoleSkillOverrideNode)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SkillType":
						instance.SkillType = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "RelationId":
						instance.RelationId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsUnableDefaultEffect":
						instance.IsUnableDefaultEffect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ConfigResultFuncs":
						instance.ConfigResultFuncs = reader.Read<MOD.ResultFuncData>(ES3UserType_MOD_ResultFuncData.Instance);
						break;
					case "ResultFuncs":
						instance.ResultFuncs = reader.Read<System.Collections.Generic.Dictionary<global::EDiceResult, System.Collections.Generic.List<GamePlayEvent.BaseOption>>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Returns a new node filled in place. RelationId keeps the constructor's value when the
		// data has no RelationId entry.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new RoleSkillOverrideNode();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_RoleSkillOverrideNodeArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_RoleSkillOverrideNodeArray() : base(typeof(RoleSkillOverrideNode[]), ES3UserType_RoleSkillOverrideNode.Instance)
		{
			Instance = this;
		}
	}
}
