/*
 * Saves and loads MOD.FocusSkillCheckData with Easy Save 3 as a list of ECareerEffectTrigger
 * values and a CareerCommonCheckData object. The triggers list is typed through ES3TypeMgr.
 * CheckData is handed to the ES3UserType_MOD_CareerCommonCheckData serializer for both write and
 * read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"Triggers", "CheckData"})]
    public class ES3UserType_MOD_FocusSkillCheckData : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_FocusSkillCheckData() : base(typeof(MOD.FocusSkillCheckData))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.FocusSkillCheckData)obj;
            
            writer.WriteProperty("Triggers", instance.Triggers, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ECareerEffectTrigger>)));
            // Write and read use the same serializer instance, which keeps CheckData's stored form
            // consistent between the two.
            writer.WriteProperty("CheckData", instance.CheckData, ES3UserType_MOD_CareerCommonCheckData.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.FocusSkillCheckData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Triggers":
                        // Triggers is a list of enums resolved from the generic argument, and the
                        // triggers load back in their saved order.
                        instance.Triggers = reader.Read<System.Collections.Generic.List<MOD.ECareerEffectTrigger>>();
                        break;
                    case "CheckData":
                        instance.CheckData = reader.Read<MOD.CareerCommonCheckData>(ES3UserType_MOD_CareerCommonCheckData.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // A fresh object is created, so Triggers or CheckData missing from the save keep their
            // constructed values.
            var instance = new MOD.FocusSkillCheckData();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_MOD_FocusSkillCheckDataArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// Takes ES3UserType_MOD_FocusSkillCheckData.Instance at construction, so that serializer
		/// must be created first.
		/// </summary>
		public ES3UserType_MOD_FocusSkillCheckDataArray() : base(typeof(MOD.FocusSkillCheckData[]), ES3UserType_MOD_FocusSkillCheckData.Instance)
		{
			Instance = this;
		}
	}
}
