/*
 * Persists a MOD_Extend_Link component with Easy Save 3. It stores its LinkElement as a reference
 * and its Key as a string. Reading walks the saved properties and assigns the two known ones onto
 * the component it is given.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"LinkElement", "Key", "serializationData"})]
    public class ES3UserType_MOD_Extend_Link : ES3ComponentType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Extend_Link() : base(typeof(MOD_Extend_Link))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteComponent(object obj, ES3Writer writer)
        {
            var instance = (MOD_Extend_Link)obj;
            
            // WritePropertyByRef stores a reference to the LinkElement object rather than a copy
            // of its fields.
            writer.WritePropertyByRef("LinkElement", instance.LinkElement);
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadComponent<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD_Extend_Link)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "LinkElement":
                        // The value comes back as MOD_Data_BaseUnit through that type's serializer
                        // instance.
                        instance.LinkElement = reader.Read<MOD_Data_BaseUnit>(ES3UserType_MOD_Data_BaseUnit.Instance);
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


    public class ES3UserType_MOD_Extend_LinkArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// The element serializer instance is taken at construction, so ES3UserType_MOD_Extend_Link
		/// must be built first.
		/// </summary>
		public ES3UserType_MOD_Extend_LinkArray() : base(typeof(MOD_Extend_Link[]), ES3UserType_MOD_Extend_Link.Instance)
		{
			Instance = this;
		}
	}
}
