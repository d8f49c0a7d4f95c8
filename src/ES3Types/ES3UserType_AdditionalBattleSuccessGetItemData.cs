/*
 * Easy Save 3 serializer for AdditionalBattleSuccessGetItemData, whose only saved property is its
 * Records list. The list serializer is fetched from the type manager when writing, and each
 * element goes through whatever serializer is registered for the nested record type, whose own
 * serializer sits alongside this one. Reading assigns the list by name and skips anything else,
 * and the array type reuses the element serializer through Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"Records"})]
    public class ES3UserType_AdditionalBattleSuccessGetItemData : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_AdditionalBattleSuccessGetItemData() : base(typeof(AdditionalBattleSuccessGetItemData)){ Instance = this; priority = 1;}

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (AdditionalBattleSuccessGetItemData)obj;
            
            writer.WriteProperty("Records", instance.Records, ES3TypeMgr.GetES3Type(typeof(List<AdditionalBattleSuccessGetItemData.AdditionalBattleSuccessGetItemRecord>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (AdditionalBattleSuccessGetItemData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Records":
                        // The list is replaced wholesale by the read result; it is not merged into
                        // any existing list.
                        instance.Records = reader.Read<System.Collections.Generic.List<AdditionalBattleSuccessGetItemData.AdditionalBattleSuccessGetItemRecord>>();
                        break;
                    default:
                        // Any other name is skipped, leaving Records untouched.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new AdditionalBattleSuccessGetItemData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_AdditionalBattleSuccessGetItemDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_AdditionalBattleSuccessGetItemDataArray() : base(typeof(AdditionalBattleSuccessGetItemData[]), ES3UserType_AdditionalBattleSuccessGetItemData.Instance)
        {
            Instance = this;
        }
    }
}
