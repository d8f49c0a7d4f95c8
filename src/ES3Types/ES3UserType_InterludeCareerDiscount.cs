/*
 * Saves and loads MOD.InterludeCareerDiscount objects for Easy Save by writing its two integer
 * fields as named properties and reading them back by the same names. A separate array serializer
 * is built on top of the element serializer. Loading creates a fresh object and fills it through
 * the in-place reader, so both read paths share one property switch.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types {
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"CareerId", "Discount"})]
	public class ES3UserType_MOD_InterludeCareerDiscount : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_InterludeCareerDiscount() : base(typeof(MOD.InterludeCareerDiscount))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.InterludeCareerDiscount)obj;
			writer.WriteProperty("CareerId", instance.CareerId, ES3Type_int.Instance);
			writer.WriteProperty("Discount", instance.Discount, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.InterludeCareerDiscount)obj;
			// Properties are handled in the order they are stored. A name not listed falls to
			// Skip, and a field missing from the data keeps the value the constructor gave it.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CareerId":
						instance.CareerId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Discount":
						instance.Discount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.InterludeCareerDiscount();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_InterludeCareerDiscountArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_InterludeCareerDiscountArray() : base(typeof(MOD.InterludeCareerDiscount[]), ES3UserType_MOD_InterludeCareerDiscount.Instance)
		{
			Instance = this;
		}
	}
}
