/*
 * Saves and loads TraitGetRecord as three ES3 properties, an int Id, an enum RecordType and a
 * string Key, with an array serializer built on top. WriteObject emits all three every time.
 * ReadObject assigns whichever of them appear, in stream order, and skips anything else, so
 * loading into an existing object leaves unmentioned fields untouched.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"Id", "RecordType", "Key"})]
	public class ES3UserType_TraitGetRecord : ES3ObjectType
	{
        public static ES3Type Instance = null;

        public ES3UserType_TraitGetRecord() : base(typeof(global::TraitGetRecord))
        {
			Instance = this;
			priority = 1;
		}


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::TraitGetRecord)obj;
			
            #region Attributes
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			#endregion
		}

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::TraitGetRecord)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "RecordType":
						// The stored enum is read back as EGameRecordType; the concrete type comes
						// from the generic argument, not from the shared enum serializer.
						instance.RecordType = reader.Read<global::EGameRecordType>(ES3Type_enum.Instance);
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::TraitGetRecord();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_TraitGetRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer is taken from ES3UserType_TraitGetRecord.Instance at construction
        /// time.
        /// </summary>
        public ES3UserType_TraitGetRecordArray() : base(typeof(global::TraitGetRecord[]), ES3UserType_TraitGetRecord.Instance)
        {
            Instance = this;
        }
    }
}
