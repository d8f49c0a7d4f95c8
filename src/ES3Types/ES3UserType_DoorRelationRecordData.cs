/*
 * Reads and writes DoorRelationRecordData, which carries a single MOD.ERecord enum stored under
 * the name "Open".
 */
using UnityEngine;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Open"})]
	public class ES3UserType_DoorRelationRecordData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_DoorRelationRecordData() : base(typeof(DoorRelationRecordData))
        {
            Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (DoorRelationRecordData)obj;
            
            writer.WriteProperty("Open", instance.Open, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (DoorRelationRecordData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Open":
						// The generic argument MOD.ERecord gives the target type. ES3Type_enum is
						// the shared enum serializer used for every enum field in these files.
						instance.Open = reader.Read<MOD.ERecord>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
                }
            }
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// When "Open" is missing from the data, the returned object keeps the value set by
			// DoorRelationRecordData's parameterless constructor.
			var instance = new DoorRelationRecordData();
            ReadObject<T>(reader, instance);
            return instance;
		}
	}


	public class ES3UserType_DoorRelationRecordDataArray : ES3ArrayType
	{
        public static ES3Type Instance;

        public ES3UserType_DoorRelationRecordDataArray() : base(typeof(DoorRelationRecordData[]), ES3UserType_DoorRelationRecordData.Instance)
		{
			Instance = this;
		}
	}
}
