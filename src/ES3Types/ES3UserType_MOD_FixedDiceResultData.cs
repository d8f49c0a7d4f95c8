/*
 * Persists MOD.FixedDiceResultData with Easy Save 3 through its Records list, whose
 * FixedDiceResultRecord elements have their own serializer. Only Records is written and read;
 * other saved names are skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"_fixedResults", "Records"})]
    public class ES3UserType_MOD_FixedDiceResultData : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_FixedDiceResultData() : base(typeof(MOD.FixedDiceResultData))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.FixedDiceResultData)obj;
            
            // The list type is looked up by its nested element type,
            // MOD.FixedDiceResultData.FixedDiceResultRecord.
            writer.WriteProperty("Records", instance.Records, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.FixedDiceResultData.FixedDiceResultRecord>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.FixedDiceResultData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Records":
                        // The loaded list replaces whatever Records held before.
                        instance.Records = reader.Read<System.Collections.Generic.List<MOD.FixedDiceResultData.FixedDiceResultRecord>>();
                        break;
                    default:
                        reader.Skip();
                        break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // Creates the object with its parameterless constructor and then fills Records from
            // the reader.
            var instance = new MOD.FixedDiceResultData();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_MOD_FixedDiceResultDataArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// The element serializer instance is taken here, so ES3UserType_MOD_FixedDiceResultData
		/// must be constructed earlier.
		/// </summary>
		public ES3UserType_MOD_FixedDiceResultDataArray() : base(typeof(MOD.FixedDiceResultData[]), ES3UserType_MOD_FixedDiceResultData.Instance)
		{
			Instance = this;
		}
	}
}
