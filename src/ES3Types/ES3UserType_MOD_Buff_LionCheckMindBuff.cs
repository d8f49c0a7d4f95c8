/*
 * Saves and restores Buff_LionCheckMindBuff as an int Id and the SourceKey string. Reading
 * iterates the stored property names, assigning the two it knows and skipping the rest. The result
 * does not depend on the order in which the names were written.
 */
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Id","SourceKey"})]
	public class ES3UserType_MOD_Buff_LionCheckMindBuff : ES3ObjectType
	{
		// The constructor sets this field; the array serializer below reads it when it is built.
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_LionCheckMindBuff() : base(typeof(MOD.Buff_LionCheckMindBuff)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_LionCheckMindBuff)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_LionCheckMindBuff)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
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
			// A fresh object is filled in place, so a stream with neither name yields the
			// constructor's defaults.
			var instance = new MOD.Buff_LionCheckMindBuff();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_LionCheckMindBuffArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_LionCheckMindBuffArray() : base(typeof(MOD.Buff_LionCheckMindBuff[]), ES3UserType_MOD_Buff_LionCheckMindBuff.Instance)
		{
			Instance = this;
		}
	}
}
