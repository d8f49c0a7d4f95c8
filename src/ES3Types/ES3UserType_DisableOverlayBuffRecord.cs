/*
 * Saves and loads DisableOverlayBuffData.DisableOverlayBuffRecord objects as two named properties:
 * a string key and a list of ints. It does this through Easy Save's ES3ObjectType hooks.
 * WriteObject emits both properties. The one-argument ReadObject builds an empty record and hands
 * it to the two-argument ReadObject, which fills it by property name. The array type reuses the
 * element type's static Instance, so the element serializer must be constructed first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"SourceKey", "Buffs"})]
	public class ES3UserType_DisableOverlayBuffRecord : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_DisableOverlayBuffRecord() : base(typeof(DisableOverlayBuffData.DisableOverlayBuffRecord))
        {
            Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (DisableOverlayBuffData.DisableOverlayBuffRecord)obj;
            
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
			writer.WriteProperty("Buffs", instance.Buffs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (DisableOverlayBuffData.DisableOverlayBuffRecord)obj;
            // Properties are applied in the order they appear in the saved data, not the order of
            // the cases. A name that appears twice is assigned twice, so the later value wins.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Buffs":
						instance.Buffs = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					default:
						reader.Skip();
						break;
                }
            }
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new DisableOverlayBuffData.DisableOverlayBuffRecord();
            ReadObject<T>(reader, instance);
            return instance;
		}
	}


	public class ES3UserType_DisableOverlayBuffRecordArray : ES3ArrayType
	{
        public static ES3Type Instance;

        public ES3UserType_DisableOverlayBuffRecordArray() : base(typeof(DisableOverlayBuffData.DisableOverlayBuffRecord[]), ES3UserType_DisableOverlayBuffRecord.Instance)
		{
			Instance = this;
		}
	}
}
