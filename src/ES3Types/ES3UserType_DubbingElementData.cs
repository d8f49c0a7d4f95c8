/*
 * Converts DubbingElementData to six named save properties and back: five strings and a
 * SpeakRoleParames value. The strings share ES3Type_string. SpeakRoleParames is looked up through
 * the type manager on both write and read, so both sides resolve the same serializer for it.
 * Reading assigns only the names present in the data and skips unfamiliar ones.
 */
using UnityEngine;
using System;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Language", "FileName", "RoleName", "Speaker", "Content", "SpeakerParams"})]
	public class ES3UserType_DubbingElementData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_DubbingElementData() : base(typeof(DubbingElementData))
        {
            Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (DubbingElementData)obj;
            
            writer.WriteProperty("Language", instance.Language, ES3Type_string.Instance);
			writer.WriteProperty("FileName", instance.FileName, ES3Type_string.Instance);
			writer.WriteProperty("RoleName", instance.RoleName, ES3Type_string.Instance);
			writer.WriteProperty("Speaker", instance.Speaker, ES3Type_string.Instance);
			writer.WriteProperty("Content", instance.Content, ES3Type_string.Instance);
			// The SpeakerParams write here and the SpeakerParams read branch use the same lookup,
			// so a change to one should be mirrored in the other.
			writer.WriteProperty("SpeakerParams", instance.SpeakerParams, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SpeakRoleParames)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (DubbingElementData)obj;
            // Each stored property is handled in stream order, and the order of the cases does not
            // matter. A missing Content or Language leaves the constructor's value in place.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Language":
						instance.Language = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "FileName":
						instance.FileName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RoleName":
						instance.RoleName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Speaker":
						instance.Speaker = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Content":
						instance.Content = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SpeakerParams":
						instance.SpeakerParams = reader.Read<SpeakRoleParames>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(SpeakRoleParames)));
						break;
					default:
						reader.Skip();
						break;
                }
            }
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new DubbingElementData();
            ReadObject<T>(reader, instance);
            return instance;
		}
	}


	public class ES3UserType_DubbingElementDataArray : ES3ArrayType
	{
        public static ES3Type Instance;

        /// <summary>
        /// Relies on ES3UserType_DubbingElementData having been constructed already; otherwise the
        /// base receives a null element type.
        /// </summary>
        public ES3UserType_DubbingElementDataArray() : base(typeof(DubbingElementData[]), ES3UserType_DubbingElementData.Instance)
		{
			Instance = this;
		}
	}
}
