/*
 * Easy Save 3 component serializer for MOD_Extend_RoleBind. It saves the Binds list of nested
 * BindData entries and the Key string. The list serializer is fetched from ES3TypeMgr for writing
 * and resolved from the generic argument when reading. The read loop accepts properties in any
 * order and skips others.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"Binds", "Key", "serializationData"})]
    public class ES3UserType_MOD_Extend_RoleBind : ES3ComponentType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Extend_RoleBind() : base(typeof(MOD_Extend_RoleBind))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteComponent(object obj, ES3Writer writer)
        {
            var instance = (MOD_Extend_RoleBind)obj;
            
            // BindData is nested in MOD_Extend_RoleBind, so the list type is named through the
            // outer class.
            writer.WriteProperty("Binds", instance.Binds, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD_Extend_RoleBind.BindData>)));
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadComponent<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD_Extend_RoleBind)obj;
            // Assigning Binds replaces the component's list with the newly read one; it does not
            // merge entries.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Binds":
                        instance.Binds = reader.Read<System.Collections.Generic.List<MOD_Extend_RoleBind.BindData>>();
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


    public class ES3UserType_MOD_Extend_RoleBindArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// Depends on ES3UserType_MOD_Extend_RoleBind having been constructed first, since its
		/// Instance is read here.
		/// </summary>
		public ES3UserType_MOD_Extend_RoleBindArray() : base(typeof(MOD_Extend_RoleBind[]), ES3UserType_MOD_Extend_RoleBind.Instance)
		{
			Instance = this;
		}
	}
}
