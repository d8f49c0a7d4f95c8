/*
 * Converts MOD.BuffEventData to and from ES3 data. WriteObject stores six keys: the trigger enum,
 * three lists (dice check elements, checks and funcs) and two flags. ReadObject sets each field
 * from the key of the same name and skips keys it does not know. The parameterless ReadObject
 * creates a fresh BuffEventData and reuses the filling overload, and the array serializer takes
 * the element serializer's static Instance when it is built.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine.Scripting;
using MOD;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"EBuffTrigger", "DiceCheckElements", "Checks", "SatisfyAny", "Funcs", "CanBeDisabled"})]
	public class ES3UserType_MOD_BuffEventData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_BuffEventData() : base(typeof(MOD.BuffEventData)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.BuffEventData)obj;
			
			// The key is named EBuffTrigger after the field, and the read side must name
			// EBuffTriggerType as the enum type because ES3Type_enum carries no type of its own.
			writer.WriteProperty("EBuffTrigger", instance.EBuffTrigger, ES3Type_enum.Instance);
			// DiceCheckElement is a type nested inside BuffEventData. Like the other lists, its
			// list serializer is looked up through ES3TypeMgr on each write.
			writer.WriteProperty("DiceCheckElements", instance.DiceCheckElements, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.BuffEventData.DiceCheckElement>)));
			writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.BaseBuffCheck>)));
			writer.WriteProperty("SatisfyAny", instance.SatisfyAny, ES3Type_bool.Instance);
			writer.WriteProperty("Funcs", instance.Funcs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.BaseBuffOption>)));
			writer.WriteProperty("CanBeDisabled", instance.CanBeDisabled, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.BuffEventData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "EBuffTrigger":
						instance.EBuffTrigger = reader.Read<EBuffTriggerType>(ES3Type_enum.Instance);
						break;
					case "DiceCheckElements":
						instance.DiceCheckElements = reader.Read<System.Collections.Generic.List<MOD.BuffEventData.DiceCheckElement>>();
						break;
					case "Checks":
						instance.Checks = reader.Read<System.Collections.Generic.List<MOD.BaseBuffCheck>>();
						break;
					case "SatisfyAny":
						instance.SatisfyAny = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Funcs":
						instance.Funcs = reader.Read<System.Collections.Generic.List<MOD.BaseBuffOption>>();
						break;
					case "CanBeDisabled":
						instance.CanBeDisabled = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						// Unrecognised keys are skipped rather than treated as errors, so loading
						// continues with the remaining properties.
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.BuffEventData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_BuffEventDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs ES3UserType_MOD_BuffEventData to be constructed first, since its Instance is
		/// passed here as the element serializer.
		/// </summary>
		public ES3UserType_MOD_BuffEventDataArray() : base(typeof(MOD.BuffEventData[]), ES3UserType_MOD_BuffEventData.Instance)
		{
			Instance = this;
		}
	}
}
