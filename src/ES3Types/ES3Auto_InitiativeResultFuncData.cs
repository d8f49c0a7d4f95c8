/*
 * Saves InitiativeResultFuncData as a bool flag plus five lists of BaseInitiativeSkillOption,
 * stored under the keys GreatSuccessOpts, DiffSuccessOpts, SuccessOpts, FailOpts and
 * GreatFailOpts. All five lists use the same list type, so only the keys tell them apart on load.
 * A mismatched case string would put options under the wrong key. Reading follows the data's own
 * key order, and the parameterless ReadObject constructs a new object first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IgnoreGreatResult", "GreatSuccessOpts", "DiffSuccessOpts", "SuccessOpts", "FailOpts", "GreatFailOpts")]
	public class ES3UserType_InitiativeResultFuncData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_InitiativeResultFuncData() : base(typeof(InitiativeResultFuncData))
		{ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InitiativeResultFuncData)obj;
			
			writer.WriteProperty("IgnoreGreatResult", instance.IgnoreGreatResult, ES3Type_bool.Instance);
			// The serializer for List<BaseInitiativeSkillOption> is fetched from the type manager
			// anew for each of the five writes.
			writer.WriteProperty("GreatSuccessOpts", instance.GreatSuccessOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseInitiativeSkillOption>)));
			writer.WriteProperty("DiffSuccessOpts", instance.DiffSuccessOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseInitiativeSkillOption>)));
			writer.WriteProperty("SuccessOpts", instance.SuccessOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseInitiativeSkillOption>)));
			writer.WriteProperty("FailOpts", instance.FailOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseInitiativeSkillOption>)));
			writer.WriteProperty("GreatFailOpts", instance.GreatFailOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseInitiativeSkillOption>)));
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InitiativeResultFuncData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IgnoreGreatResult":
						instance.IgnoreGreatResult = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "GreatSuccessOpts":
						// Each list key is paired with its own member; swapping two case bodies
						// would load, for example, FailOpts data into SuccessOpts without any
						// error.
						instance.GreatSuccessOpts = reader.Read<System.Collections.Generic.List<BaseInitiativeSkillOption>>();
						break;
					case "DiffSuccessOpts":
						instance.DiffSuccessOpts = reader.Read<System.Collections.Generic.List<BaseInitiativeSkillOption>>();
						break;
					case "SuccessOpts":
						instance.SuccessOpts = reader.Read<System.Collections.Generic.List<BaseInitiativeSkillOption>>();
						break;
					case "FailOpts":
						instance.FailOpts = reader.Read<System.Collections.Generic.List<BaseInitiativeSkillOption>>();
						break;
					case "GreatFailOpts":
						instance.GreatFailOpts = reader.Read<System.Collections.Generic.List<BaseInitiativeSkillOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Any of the five lists not present in the data keeps the value the
			// InitiativeResultFuncData constructor gives it.
			var instance = new InitiativeResultFuncData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_InitiativeResultFuncDataArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// The element serializer must be constructed before this one, since its Instance is read
		/// here.
		/// </summary>
		public ES3UserType_InitiativeResultFuncDataArray() : base(typeof(InitiativeResultFuncData[]), ES3UserType_InitiativeResultFuncData.Instance)
		{
			Instance = this;
		}
	}
}
