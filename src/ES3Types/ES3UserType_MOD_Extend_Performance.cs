/*
 * Serializes the MOD_Extend_Performance component with Easy Save 3. It covers a direction enum,
 * enter and leave animation names, enter and leave Transform nodes, an ordered list of queue
 * Transforms, and a Key string. WriteComponent writes these seven properties, with the two single
 * nodes stored by reference. ReadComponent restores them by name onto the component passed in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"Dir", "AnimName", "LeaveAnimName", "EnterNode", "LeaveNode", "EnterQueue", "_roles", "Key", "serializationData"})]
    public class ES3UserType_MOD_Extend_Performance : ES3ComponentType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Extend_Performance() : base(typeof(MOD_Extend_Performance))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteComponent(object obj, ES3Writer writer)
        {
            var instance = (MOD_Extend_Performance)obj;
            
            // Dir goes through the shared enum serializer. On read, the Read<ERoleDir> type
            // argument turns it back into ERoleDir.
            writer.WriteProperty("Dir", instance.Dir, ES3Type_enum.Instance);
            writer.WriteProperty("AnimName", instance.AnimName, ES3Type_string.Instance);
            writer.WriteProperty("LeaveAnimName", instance.LeaveAnimName, ES3Type_string.Instance);
            // EnterNode and LeaveNode are stored as references to Transforms, not as copies of
            // their data.
            writer.WritePropertyByRef("EnterNode", instance.EnterNode);
            writer.WritePropertyByRef("LeaveNode", instance.LeaveNode);
            // EnterQueue is a list, so the queue Transforms load back in the order they were
            // saved.
            writer.WriteProperty("EnterQueue", instance.EnterQueue, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<Transform>)));
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadComponent<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD_Extend_Performance)obj;
            // Each name is handled on its own. A save that holds only some of these properties
            // restores those and leaves the rest of the component untouched.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Dir":
                        instance.Dir = reader.Read<ERoleDir>(ES3Type_enum.Instance);
                        break;
                    case "AnimName":
                        instance.AnimName = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "LeaveAnimName":
                        instance.LeaveAnimName = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "EnterNode":
                        // Reads a Transform through ES3Type_Transform.Instance, the counterpart of
                        // the by-reference write above.
                        instance.EnterNode = reader.Read<Transform>(ES3Type_Transform.Instance);
                        break;
                    case "LeaveNode":
                        instance.LeaveNode = reader.Read<Transform>(ES3Type_Transform.Instance);
                        break;
                    case "EnterQueue":
                        instance.EnterQueue = reader.Read<System.Collections.Generic.List<Transform>>();
                        break;
                    case "Key":
                        instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
				}
			}
		}
    }


    public class ES3UserType_MOD_Extend_PerformanceArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// Captures ES3UserType_MOD_Extend_Performance.Instance at construction, which is null
		/// until that serializer's constructor has run.
		/// </summary>
		public ES3UserType_MOD_Extend_PerformanceArray() : base(typeof(MOD_Extend_Performance[]), ES3UserType_MOD_Extend_Performance.Instance)
		{
			Instance = this;
		}
	}
}
