/*
 * Saves and loads MOD.InterludeRoleDialogData for Easy Save: a speaker override string, a
 * hero-name flag, a localization key for the name and a list of localization keys for the dialog
 * lines. The single name uses the key serializer's static Instance, while the list's serializer is
 * found by its full list type. Loading builds a new object and fills it through the in-place
 * reader.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types {

	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"OverrideSpeaker", "IsHeroName", "Name", "Dialogs"})]
	public class ES3UserType_MOD_InterludeRoleDialogData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_InterludeRoleDialogData() : base(typeof(MOD.InterludeRoleDialogData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.InterludeRoleDialogData)obj;
			writer.WriteProperty("OverrideSpeaker", instance.OverrideSpeaker, ES3Type_string.Instance);
			writer.WriteProperty("IsHeroName", instance.IsHeroName, ES3Type_bool.Instance);
			writer.WriteProperty("Name", instance.Name, ES3UserType_LocalizationInterludeKeyData.Instance);
			// Dialogs is written as a list, and on read it is restored without being handed a
			// serializer, which is resolved from the list type.
			writer.WriteProperty("Dialogs", instance.Dialogs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<LocalizationInterludeKeyData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.InterludeRoleDialogData)obj;
			// Names are matched case-sensitively against the strings below, so a stored "name"
			// would not set Name and would be skipped.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "OverrideSpeaker":
						instance.OverrideSpeaker = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsHeroName":
						instance.IsHeroName = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Name":
						instance.Name = reader.Read<LocalizationInterludeKeyData>(ES3UserType_LocalizationInterludeKeyData.Instance);
						break;
					case "Dialogs":
						instance.Dialogs = reader.Read<System.Collections.Generic.List<LocalizationInterludeKeyData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.InterludeRoleDialogData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_InterludeRoleDialogDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_InterludeRoleDialogDataArray() : base(typeof(MOD.InterludeRoleDialogData[]), ES3UserType_MOD_InterludeRoleDialogData.Instance)
		{
			Instance = this;
		}
	}
}
