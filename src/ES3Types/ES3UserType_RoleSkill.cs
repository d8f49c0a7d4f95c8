/*
 * Saves and loads RoleSkill with Easy Save 3 as three named properties: the SkillType enum, the
 * nested SkillValue handled by the DiceVariableData serializer, and the IsProSkill flag. Reads
 * match by name, so the order in the data does not matter and unknown names are skipped.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"SkillType", "SkillValue", "IsProSkill"})]
	public class ES3UserType_RoleSkill : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RoleSkill() : base(typeof(RoleSkill))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (RoleSkill)obj;
			
			// Uses the shared enum serializer here. The concrete type GamePlayEvent.EExploreSkill
			// is given only by the generic argument on read.
			writer.WriteProperty("SkillType", instance.SkillType, ES3Type_enum.Instance);
			writer.WriteProperty("SkillValue", instance.SkillValue, ES3UserType_DiceVariableData.Instance);
			writer.WriteProperty("IsProSkill", instance.IsProSkill, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (RoleSkill)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SkillType":
						instance.SkillType = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "SkillValue":
						instance.SkillValue = reader.Read<DiceVariableData>(ES3UserType_DiceVariableData.Instance);
						break;
					case "IsProSkill":
						instance.IsProSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new RoleSkill();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_RoleSkillArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element serializer's Instance at construction, so ES3UserType_RoleSkill
		/// must be constructed first.
		/// </summary>
		public ES3UserType_RoleSkillArray() : base(typeof(RoleSkill[]), ES3UserType_RoleSkill.Instance)
		{
			Instance = this;
		}
	}
}
