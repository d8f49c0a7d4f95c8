/*
 * Gives ES3 a serializer for MOD.Buff_UpdateCrazyBuffStateOption that stores only the SourceKey
 * string. Loading creates a new object and copies that one property in, skipping every other name,
 * and an array serializer is layered on the element serializer.
 */
using System;
using UnityEngine;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"SourceKey"})]
	public class ES3UserType_MOD_Buff_UpdateCrazyBuffStateOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_UpdateCrazyBuffStateOption() : base(typeof(MOD.Buff_UpdateCrazyBuffStateOption))
		{ 
            Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_UpdateCrazyBuffStateOption)obj;
			
			// SourceKey is the only value this method writes.
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_UpdateCrazyBuffStateOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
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
			// The object comes from the parameterless constructor, so anything other than
			// SourceKey keeps its constructor value after loading.
			var instance = new MOD.Buff_UpdateCrazyBuffStateOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_UpdateCrazyBuffStateOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element serializer's static Instance once, at construction.
		/// </summary>
		public ES3UserType_MOD_Buff_UpdateCrazyBuffStateOptionArray() : base(typeof(MOD.Buff_UpdateCrazyBuffStateOption[]), ES3UserType_MOD_Buff_UpdateCrazyBuffStateOption.Instance)
		{
			Instance = this;
		}
	}
}
