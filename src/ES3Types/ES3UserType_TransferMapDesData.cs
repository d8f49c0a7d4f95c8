/*
 * Stores a TransferMapDesData for the ES3 serializer as two properties, a list of BaseBranchCheck
 * entries under Checks and a localised description under Des, and reads them back by name. It also
 * defines the matching array serializer, which wraps this type's static Instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"Checks", "Des"})]
	public class ES3UserType_TransferMapDesData : ES3ObjectType
	{
        public static ES3Type Instance = null;

        public ES3UserType_TransferMapDesData() : base(typeof(global::TransferMapDesData))
        {
			Instance = this;
			priority = 1;
		}


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::TransferMapDesData)obj;
			
            #region Attributes
			// The list serializer is requested for List<BaseBranchCheck>, and how each element is
			// stored is left to that serializer.
			writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::BaseBranchCheck>)));
			writer.WriteProperty("Des", instance.Des, ES3UserType_LocalizationKeyData.Instance);
			#endregion
		}

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::TransferMapDesData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "Checks":
						instance.Checks = reader.Read<System.Collections.Generic.List<global::BaseBranchCheck>>();
						break;
					case "Des":
						instance.Des = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					// Unrecognised names are skipped, so one extra stored property does not stop
					// Checks or Des from loading.
					default:
						reader.Skip();
						break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::TransferMapDesData();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_TransferMapDesDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_TransferMapDesDataArray() : base(typeof(global::TransferMapDesData[]), ES3UserType_TransferMapDesData.Instance)
        {
            Instance = this;
        }
    }
}
