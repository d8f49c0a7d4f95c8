/*
 * Lets the ES3 serializer save and restore a TutorialRecordData, whose single stored property
 * Records is a list of Dynamic_TutorialData, along with arrays of such objects. The list itself,
 * and each entry in it, is handled by the serializer the type manager resolves for
 * List<Dynamic_TutorialData>.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"Records"})]
	public class ES3UserType_TutorialRecordData : ES3ObjectType
	{
        public static ES3Type Instance = null;

        public ES3UserType_TutorialRecordData() : base(typeof(global::TutorialRecordData))
        {
			Instance = this;
			priority = 1;
		}


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::TutorialRecordData)obj;
			
            #region Attributes
			writer.WriteProperty("Records", instance.Records, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::Dynamic_TutorialData>)));
			#endregion
		}

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::TutorialRecordData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "Records":
						// Assigns the loaded list as a new reference; if Records is absent from
						// the stream the loop never reaches this case and the field keeps its
						// previous value.
						instance.Records = reader.Read<System.Collections.Generic.List<global::Dynamic_TutorialData>>();
						break;
					default:
						reader.Skip();
						break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::TutorialRecordData();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_TutorialRecordDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Uses ES3UserType_TutorialRecordData.Instance as it stands when this constructor runs.
        /// </summary>
        public ES3UserType_TutorialRecordDataArray() : base(typeof(global::TutorialRecordData[]), ES3UserType_TutorialRecordData.Instance)
        {
            Instance = this;
        }
    }
}
