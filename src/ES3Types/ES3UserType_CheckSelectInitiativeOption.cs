/*
 * Lets Easy Save 3 store and load CheckSelectInitiativeOption objects and arrays of them.
 * WriteObject emits seven named entries, and ReadObject assigns each entry it finds by name, in
 * the order the stream holds them. The parameterless ReadObject builds a new object and fills it
 * through that same path. Data and ResultData go through other serializers' static Instance
 * fields, so those serializers must be constructed before this one writes or reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Data", "TargetChecks", "EnableSelectRole", "IsCanBack", "IsOnlyHero", "ResultData", "_baseKey")]
	public class ES3UserType_CheckSelectInitiativeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_CheckSelectInitiativeOption() : base(typeof(global::CheckSelectInitiativeOption))
		{ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::CheckSelectInitiativeOption)obj;
			
			writer.WriteProperty("Data", instance.Data, ES3UserType_CheckSelectOperationData.Instance);
			// The list has no fixed serializer here, so the type manager resolves one from the
			// list's type on each write.
			writer.WriteProperty("TargetChecks", instance.TargetChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::BaseChooseRoleCheck>)));
			writer.WriteProperty("EnableSelectRole", instance.EnableSelectRole, ES3Type_bool.Instance);
			writer.WriteProperty("IsCanBack", instance.IsCanBack, ES3Type_bool.Instance);
			writer.WriteProperty("IsOnlyHero", instance.IsOnlyHero, ES3Type_bool.Instance);
			writer.WriteProperty("ResultData", instance.ResultData, ES3UserType_InitiativeResultFuncData.Instance);
			// Written by name through the private-field helper, so the string must match the field
			// declared on CheckSelectInitiativeOption.
			writer.WritePrivateField("_baseKey", instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::CheckSelectInitiativeOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Data":
						instance.Data = reader.Read<global::CheckSelectOperationData>(ES3UserType_CheckSelectOperationData.Instance);
						break;
					case "TargetChecks":
						instance.TargetChecks = reader.Read<System.Collections.Generic.List<global::BaseChooseRoleCheck>>();
						break;
					case "EnableSelectRole":
						instance.EnableSelectRole = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsCanBack":
						instance.IsCanBack = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsOnlyHero":
						instance.IsOnlyHero = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ResultData":
						instance.ResultData = reader.Read<global::InitiativeResultFuncData>(ES3UserType_InitiativeResultFuncData.Instance);
						break;
					case "_baseKey":
						reader.SetPrivateField("_baseKey", reader.Read<System.String>(), instance);
						break;
					// Keys that no case matches are skipped so the remaining entries still load; a
					// field whose key is absent keeps whatever the parameterless constructor gave
					// it.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::CheckSelectInitiativeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_CheckSelectInitiativeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element serializer's Instance at this point, so that serializer must be
		/// constructed first or null is passed.
		/// </summary>
		public ES3UserType_CheckSelectInitiativeOptionArray() : base(typeof(global::CheckSelectInitiativeOption[]), ES3UserType_CheckSelectInitiativeOption.Instance)
		{
			Instance = this;
		}
	}
}
