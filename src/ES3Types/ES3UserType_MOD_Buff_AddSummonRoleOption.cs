/*
 * Stores MOD.Buff_AddSummonRoleOption objects through Easy Save as five named properties: three
 * booleans (RandomPos, IsBack and RandomSelectOneRole), an int list CharacterIds and a SourceKey
 * string. Saving writes them in a fixed order. Loading iterates whatever property names the stream
 * contains and sets the matching field, so property order and missing entries are tolerated. The
 * array companion serializes arrays of these objects using this type's Instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "RandomPos", "IsBack", "RandomSelectOneRole", "CharacterIds", "SourceKey" })]
	public class ES3UserType_MOD_Buff_AddSummonRoleOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_AddSummonRoleOption() : base(typeof(MOD.Buff_AddSummonRoleOption)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.Buff_AddSummonRoleOption)obj;
			
			// Each flag is stored as its own property, so a saved object with RandomPos true and
			// IsBack false reads those two values back independently of each other.
			writer.WriteProperty("RandomPos", instance.RandomPos, ES3Type_bool.Instance);
			writer.WriteProperty("IsBack", instance.IsBack, ES3Type_bool.Instance);
			writer.WriteProperty("RandomSelectOneRole", instance.RandomSelectOneRole, ES3Type_bool.Instance);
			writer.WriteProperty("CharacterIds", instance.CharacterIds, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.Buff_AddSummonRoleOption)obj;
            // The loop runs once per stored property; an empty object produces no iterations, and
            // every field keeps its constructor value.
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RandomPos":
						instance.RandomPos = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsBack":
						instance.IsBack = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RandomSelectOneRole":
						instance.RandomSelectOneRole = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CharacterIds":
						instance.CharacterIds = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Any field the stream lacks keeps the value set by this parameterless constructor.
			var instance = new MOD.Buff_AddSummonRoleOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_AddSummonRoleOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_AddSummonRoleOptionArray() : base(typeof(MOD.Buff_AddSummonRoleOption[]), ES3UserType_MOD_Buff_AddSummonRoleOption.Instance)
		{
			Instance = this;
		}
	}
}
