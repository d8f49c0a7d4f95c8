/*
 * Lets ES3 save and load MOD.Buff_WhistleBuff as an int Id and the SourceKey string. Both are
 * written by name. Loading creates a new buff, assigns each recognised property and skips the
 * rest. An array serializer wraps the element serializer.
 */
using System;
using UnityEngine;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Id", "SourceKey"})]
	public class ES3UserType_MOD_Buff_WhistleBuff : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_WhistleBuff() : base(typeof(MOD.Buff_WhistleBuff))
		{ 
            Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_WhistleBuff)obj;
			
			// Id and SourceKey are written in this order, but reading matches them by name, so the
			// order in the data does not matter.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_WhistleBuff)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						// Reads Id with the same int serializer used for writing.
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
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
			var instance = new MOD.Buff_WhistleBuff();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_WhistleBuffArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer must already be constructed, since its static Instance is read
		/// here.
		/// </summary>
		public ES3UserType_MOD_Buff_WhistleBuffArray() : base(typeof(MOD.Buff_WhistleBuff[]), ES3UserType_MOD_Buff_WhistleBuff.Instance)
		{
			Instance = this;
		}
	}
}
