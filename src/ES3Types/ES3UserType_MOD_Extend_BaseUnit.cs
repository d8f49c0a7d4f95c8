/*
 * Easy Save 3 component serializer for MOD_Extend_BaseUnit that stores only its Key string. As a
 * component type it has no factory overload: reading fills an existing component passed in as obj.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"Key", "serializationData"})]
    public class ES3UserType_MOD_Extend_BaseUnit : ES3ComponentType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Extend_BaseUnit() : base(typeof(MOD_Extend_BaseUnit))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteComponent(object obj, ES3Writer writer)
        {
            var instance = (MOD_Extend_BaseUnit)obj;
            
            // Key is the one value written here, so Key is the one value restored on load.
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadComponent<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD_Extend_BaseUnit)obj;
            // Any other saved property name is skipped instead of stopping the load.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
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


    public class ES3UserType_MOD_Extend_BaseUnitArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// Reads ES3UserType_MOD_Extend_BaseUnit.Instance when constructed, so that serializer has
		/// to be created before this one.
		/// </summary>
		public ES3UserType_MOD_Extend_BaseUnitArray() : base(typeof(MOD_Extend_BaseUnit[]), ES3UserType_MOD_Extend_BaseUnit.Instance)
		{
			Instance = this;
		}
	}
}
