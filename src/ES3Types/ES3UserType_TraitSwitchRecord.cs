/*
 * Lets the ES3 serializer save and restore a TraitSwitchRecord, whose only stored state is the
 * Switchs list, and arrays of such records. The list is not handled here item by item: the type
 * manager supplies a serializer for List<SwitchRecordData>, and element handling is left to that
 * list serializer.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"Switchs"})]
	public class ES3UserType_TraitSwitchRecord : ES3ObjectType
	{
        public static ES3Type Instance = null;

        public ES3UserType_TraitSwitchRecord() : base(typeof(global::TraitSwitchRecord))
        {
			Instance = this;
			priority = 1;
		}


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::TraitSwitchRecord)obj;
			
            #region Attributes
			writer.WriteProperty("Switchs", instance.Switchs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::TraitSwitchRecord.SwitchRecordData>)));
			#endregion
		}

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::TraitSwitchRecord)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "Switchs":
						// Replaces the list reference wholesale with the one read, rather than
						// merging into any list already on the object.
						instance.Switchs = reader.Read<System.Collections.Generic.List<global::TraitSwitchRecord.SwitchRecordData>>();
						break;
					default:
						reader.Skip();
						break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::TraitSwitchRecord();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_TraitSwitchRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_TraitSwitchRecordArray() : base(typeof(global::TraitSwitchRecord[]), ES3UserType_TraitSwitchRecord.Instance)
        {
            Instance = this;
        }
    }
}
