/*
 * Gives the ES3 serializer a save and load routine for TransferMapLevelData, stored as a Checks
 * list of BaseBranchCheck and a Des localisation key, plus an array serializer. Its property names
 * and layout match ES3UserType_TransferMapDesData, but it is built for its own type and keeps its
 * own static Instance, so the two serializers share no state.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"Checks", "Des"})]
	public class ES3UserType_TransferMapLevelData : ES3ObjectType
	{
        public static ES3Type Instance = null;

        public ES3UserType_TransferMapLevelData() : base(typeof(global::TransferMapLevelData))
        {
			Instance = this;
			priority = 1;
		}


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::TransferMapLevelData)obj;
			
            #region Attributes
			writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::BaseBranchCheck>)));
			writer.WriteProperty("Des", instance.Des, ES3UserType_LocalizationKeyData.Instance);
			#endregion
		}

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::TransferMapLevelData)obj;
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
					default:
						reader.Skip();
						break;
                }
            }
        }

        // Constructs TransferMapLevelData with its parameterless constructor and fills it, so a
        // stream lacking Des leaves Des at the constructor's value.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::TransferMapLevelData();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_TransferMapLevelDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer is captured from ES3UserType_TransferMapLevelData.Instance at
        /// construction.
        /// </summary>
        public ES3UserType_TransferMapLevelDataArray() : base(typeof(global::TransferMapLevelData[]), ES3UserType_TransferMapLevelData.Instance)
        {
            Instance = this;
        }
    }
}
