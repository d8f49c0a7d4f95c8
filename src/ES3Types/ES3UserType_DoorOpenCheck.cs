/*
 * Serializes DoorOpenCheck as three named properties: a nested GamePlayEvent.TargetData, an open
 * flag and a string key. The nested value is written and read through
 * ES3UserType_GamePlayEvent_TargetData.Instance, so that serializer's static field must already be
 * set when either direction runs. Reading fills an existing or freshly built object by matching
 * names and skips any name it does not know.
 */
using UnityEngine;
using System;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Target_Node", "IsOpen", "_key"})]
	public class ES3UserType_DoorOpenCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_DoorOpenCheck() : base(typeof(DoorOpenCheck))
        {
            Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (DoorOpenCheck)obj;
            
            // Target_Node goes through a dedicated user-type serializer rather than one looked up
            // at runtime, so its stored layout is whatever that other serializer writes.
            writer.WriteProperty("Target_Node", instance.Target_Node, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("IsOpen", instance.IsOpen, ES3Type_bool.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (DoorOpenCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Target_Node":
						instance.Target_Node = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "IsOpen":
						instance.IsOpen = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
                }
            }
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new DoorOpenCheck();
            ReadObject<T>(reader, instance);
            return instance;
		}
	}


	public class ES3UserType_DoorOpenCheckArray : ES3ArrayType
	{
        public static ES3Type Instance;

        /// <summary>
        /// Takes the element serializer's Instance at construction time. If the element type has
        /// not been constructed yet, the array type holds null.
        /// </summary>
        public ES3UserType_DoorOpenCheckArray() : base(typeof(DoorOpenCheck[]), ES3UserType_DoorOpenCheck.Instance)
		{
			Instance = this;
		}
	}
}
