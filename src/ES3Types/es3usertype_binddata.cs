    /*
     * Saves and loads MOD_Extend_RoleBind.BindData with Easy Save 3. Key is stored as a string,
     * Link is written by reference, and Option_Switch goes through the serializer found for the
     * IOptionFunction interface type. On load, Link is read through
     * ES3UserType_MOD_Data_Npc.Instance. Loading Link therefore relies on that serializer being
     * constructed first.
     */
    using UnityEngine;
    using System;
    using Sirenix.OdinInspector;
    using Type = System.Type;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Key", "Link", "Option_Switch")]
    public class ES3UserType_BindData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BindData() : base(typeof(global::MOD_Extend_RoleBind.BindData))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            global::MOD_Extend_RoleBind.BindData instance = (global::MOD_Extend_RoleBind.BindData)obj;
            
            // Key is stored as a plain string.
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
            // Link is written by reference rather than having its contents written inline under
            // this property.
            writer.WritePropertyByRef("Link", instance.Link);
            // The serializer is looked up for the interface type IOptionFunction rather than for
            // the concrete type of Option_Switch.
            writer.WriteProperty("Option_Switch", instance.Option_Switch, ES3Internal.ES3TypeMgr.GetES3Type(typeof(GamePlayEvent.IOptionFunction)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            global::MOD_Extend_RoleBind.BindData instance = (global::MOD_Extend_RoleBind.BindData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "Key":
                        instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "Link":
                        // Read through the MOD_Data_Npc serializer's static Instance, which must
                        // be set before this runs.
                        instance.Link = reader.Read<global::MOD_Data_Npc>(ES3UserType_MOD_Data_Npc.Instance);
                        break;
                    case "Option_Switch":
                        // No explicit serializer is passed; the reader resolves one from the
                        // interface generic argument.
                        instance.Option_Switch = reader.Read<GamePlayEvent.IOptionFunction>();
                        break;
                    default:
                        // Unknown names are skipped, and any field not in the data keeps its
                        // current value.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new bind entry is created and filled through the overload above.
            global::MOD_Extend_RoleBind.BindData instance = new global::MOD_Extend_RoleBind.BindData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BindDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer's Instance is read here and must already be assigned.
        /// </summary>
        public ES3UserType_BindDataArray() : base(typeof(global::MOD_Extend_RoleBind.BindData[]), ES3UserType_BindData.Instance)
        {
            Instance = this;
        }
    }
}
