/*
 * Saves and restores the MOD_Extend_Way component with Easy Save 3 as its ordered Nodes list of
 * Transforms plus its Key string. Reading copies those two values onto the component passed in and
 * ignores any other saved names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"Nodes", "Key", "serializationData"})]
    public class ES3UserType_MOD_Extend_Way : ES3ComponentType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Extend_Way() : base(typeof(MOD_Extend_Way))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteComponent(object obj, ES3Writer writer)
        {
            var instance = (MOD_Extend_Way)obj;
            
            // Nodes is resolved as List<Transform> through ES3TypeMgr, and list order is kept: a
            // way saved with nodes A, B, C loads as A, B, C.
            writer.WriteProperty("Nodes", instance.Nodes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<Transform>)));
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadComponent<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD_Extend_Way)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Nodes":
                        // If the save has no Nodes entry, the component keeps its current list.
                        instance.Nodes = reader.Read<System.Collections.Generic.List<Transform>>();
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


    public class ES3UserType_MOD_Extend_WayArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// The element serializer instance must exist before this constructor runs, because it is
		/// read here once.
		/// </summary>
		public ES3UserType_MOD_Extend_WayArray() : base(typeof(MOD_Extend_Way[]), ES3UserType_MOD_Extend_Way.Instance)
		{
			Instance = this;
		}
	}
}
