/*
 * Converts MOD.InterludeOptionData to and from Easy Save data: two localization keys, two integer
 * lists, lists of checks and of options, and a bool. Write emits all seven properties in a fixed
 * order, while read walks whatever property names the data holds and dispatches each to its field.
 * Lists of the base types InterludeEvent.BaseCheck and InterludeEvent.InterludeBaseOption get
 * their serializers from the type manager by the declared list type on write, and are read without
 * a passed serializer.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types {

	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Localization_BtnDes", "Localization_BtnTip", "Trait_Locks", "Trait_Awards", "Checks", "Opts", "IsCompleteBtn"})]
	public class ES3UserType_MOD_InterludeOptionData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_InterludeOptionData() : base(typeof(MOD.InterludeOptionData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.InterludeOptionData)obj;
			writer.WriteProperty("Localization_BtnDes", instance.Localization_BtnDes, ES3UserType_LocalizationInterludeKeyData.Instance);
			writer.WriteProperty("Localization_BtnTip", instance.Localization_BtnTip, ES3UserType_LocalizationInterludeKeyData.Instance);
			// Trait_Locks and Trait_Awards use the same List of int serializer lookup, and each
			// write asks the type manager again.
			writer.WriteProperty("Trait_Locks", instance.Trait_Locks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("Trait_Awards", instance.Trait_Awards, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<InterludeEvent.BaseCheck>)));
			writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<InterludeEvent.InterludeBaseOption>)));
			writer.WriteProperty("IsCompleteBtn", instance.IsCompleteBtn, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.InterludeOptionData)obj;
			// A saved option that lacks "IsCompleteBtn" leaves that field as the new object set
			// it, since only names present in the data reach a case.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Localization_BtnDes":
						instance.Localization_BtnDes = reader.Read<LocalizationInterludeKeyData>(ES3UserType_LocalizationInterludeKeyData.Instance);
						break;
					case "Localization_BtnTip":
						instance.Localization_BtnTip = reader.Read<LocalizationInterludeKeyData>(ES3UserType_LocalizationInterludeKeyData.Instance);
						break;
					case "Trait_Locks":
						instance.Trait_Locks = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "Trait_Awards":
						instance.Trait_Awards = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "Checks":
						instance.Checks = reader.Read<System.Collections.Generic.List<InterludeEvent.BaseCheck>>();
						break;
					case "Opts":
						instance.Opts = reader.Read<System.Collections.Generic.List<InterludeEvent.InterludeBaseOption>>();
						break;
					case "IsCompleteBtn":
						instance.IsCompleteBtn = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// The object is created with the parameterless constructor, so any initial field values in
		// MOD.InterludeOptionData act as defaults for properties absent from the data.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.InterludeOptionData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_InterludeOptionDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element serializer's static Instance at construction; the element type has
		/// to be built first for this to be non-null.
		/// </summary>
		public ES3UserType_MOD_InterludeOptionDataArray() : base(typeof(MOD.InterludeOptionData[]), ES3UserType_MOD_InterludeOptionData.Instance)
		{
			Instance = this;
		}
	}
}
