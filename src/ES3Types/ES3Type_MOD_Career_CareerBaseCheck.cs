/*
 * Lets the ES3 save system write and read MOD.CareerBaseCheck objects, and arrays of them, as one
 * string property, Id. WriteObject emits that property and ReadObject matches stored names, so the
 * order inside a save does not matter. The array type borrows the element type's static Instance,
 * which the element constructor fills.
 */
using UnityEngine;
using UnityEngine.Scripting;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Id" })]
	public class ES3UserType_MOD_CareerBaseCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_CareerBaseCheck() : base(typeof(MOD.CareerBaseCheck)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.CareerBaseCheck)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.CareerBaseCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Stored names other than Id are skipped, so a save holding an extra
						// property still loads its Id.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.CareerBaseCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_CareerBaseCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type's Instance is read here, so the element type must be constructed first
		/// or this array type receives null.
		/// </summary>
		public ES3UserType_MOD_CareerBaseCheckArray() : base(typeof(MOD.CareerBaseCheck[]), ES3UserType_MOD_CareerBaseCheck.Instance)
		{
			Instance = this;
		}
	}
}
