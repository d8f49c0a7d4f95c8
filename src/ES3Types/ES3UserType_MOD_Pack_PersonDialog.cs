/*
 * Saves and loads a MOD_Pack_PersonDialog with Easy Save 3. It writes the single PersonDialogs
 * list under that name and reads it back by matching the name. The companion array type reuses
 * this element serializer for MOD_Pack_PersonDialog arrays, so this class must be constructed
 * first for the array type to receive a non-null Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"PersonDialogs"})]
	public class ES3UserType_MOD_Pack_PersonDialog : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Pack_PersonDialog() : base(typeof(MOD_Pack_PersonDialog)){Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD_Pack_PersonDialog)obj;
			
			// The list serializer is not held in a field; the type manager supplies it on each
			// write, keyed by the closed generic List<PersonDialogData> type.
			writer.WriteProperty("PersonDialogs", instance.PersonDialogs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<PersonDialogData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD_Pack_PersonDialog)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "PersonDialogs":
						// No serializer is passed here, so the reader resolves one from the
						// generic argument. A saved null or empty list is assigned as read.
						instance.PersonDialogs = reader.Read<System.Collections.Generic.List<PersonDialogData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The new object comes from the parameterless constructor. If PersonDialogs is absent
			// from the data, the field keeps that constructor's value.
			var instance = new MOD_Pack_PersonDialog();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Pack_PersonDialogArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Pack_PersonDialogArray() : base(typeof(MOD_Pack_PersonDialog[]), ES3UserType_MOD_Pack_PersonDialog.Instance)
		{
			Instance = this;
		}
	}
}
