/*
 * Saves Dynamic_TutorialData as an int Index and a bool IsComplete, and restores them by name onto
 * a new or supplied object.
 */
using UnityEngine;
using System;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Index", "IsComplete"})]
	public class ES3UserType_Dynamic_TutorialData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Dynamic_TutorialData() : base(typeof(Dynamic_TutorialData))
        {
            Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Dynamic_TutorialData)obj;
            
            // Index and IsComplete are stored independently. On load one can be present without
            // the other, and the missing one stays at its constructed value.
            writer.WriteProperty("Index", instance.Index, ES3Type_int.Instance);
			writer.WriteProperty("IsComplete", instance.IsComplete, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Dynamic_TutorialData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Index":
						instance.Index = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsComplete":
						instance.IsComplete = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						// Skip consumes the value of an unrecognised name so the loop continues at
						// the following property.
						reader.Skip();
						break;
                }
            }
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Both read paths end in the two-argument ReadObject, which holds the name-to-field
			// mapping.
			var instance = new Dynamic_TutorialData();
            ReadObject<T>(reader, instance);
            return instance;
		}
	}


	public class ES3UserType_Dynamic_TutorialDataArray : ES3ArrayType
	{
        public static ES3Type Instance;

        public ES3UserType_Dynamic_TutorialDataArray() : base(typeof(Dynamic_TutorialData[]), ES3UserType_Dynamic_TutorialData.Instance)
		{
			Instance = this;
		}
	}
}
