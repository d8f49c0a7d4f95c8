/*
 * Gives Easy Save 3 a serializer for InterludeEvent.SpacePointCheck, writing CompareType as an
 * enum and Point as an int and reading them back by property name. Unknown stored names are
 * skipped, and names never found leave the constructor's values in place. The array class covers
 * SpacePointCheck[] with the same element serializer.
 */
using System;
using ES3Types;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("CompareType", "Point")]
	public class ES3UserType_InterludeEvent_SpacePointCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_InterludeEvent_SpacePointCheck() : base(typeof(InterludeEvent.SpacePointCheck)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.SpacePointCheck)obj;
			
			writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
			// Point is written with the int serializer and read back as System.Int32, so the whole
			// int range round-trips.
			writer.WriteProperty("Point", instance.Point, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.SpacePointCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CompareType":
						// CompareType is the shared MOD.ECompareType enum rather than a nested
						// one, so the generic argument names that type directly.
						instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
						break;
					case "Point":
						instance.Point = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new InterludeEvent.SpacePointCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_InterludeEvent_SpacePointCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_SpacePointCheckArray() : base(typeof(InterludeEvent.SpacePointCheck[]), ES3UserType_InterludeEvent_SpacePointCheck.Instance)
		{
			Instance = this;
		}
	}
}
