    /*
     * Saves and loads BeforeModuleStartConfig with Easy Save 3. WriteObject writes only the
     * ConfigOpts and ConfigAfterOpts lists of GamePlayEvent.BaseOption. ReadObject also accepts
     * Opts and AfterOpts, lists of the IOptionFunction interface, and assigns them whenever the
     * data holds those names. Unknown names are skipped, and the parameterless overload creates a
     * new config before filling it.
     */
    using UnityEngine;
    using System;
    using Sirenix.OdinInspector;
    using Type = System.Type;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("ConfigOpts", "ConfigAfterOpts", "Opts", "AfterOpts")]
    public class ES3UserType_BeforeModuleStartConfig : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BeforeModuleStartConfig() : base(typeof(global::BeforeModuleStartConfig))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            global::BeforeModuleStartConfig instance = (global::BeforeModuleStartConfig)obj;
            
            // Both BaseOption lists resolve the same list serializer from the type manager on each
            // write.
            writer.WriteProperty("ConfigOpts", instance.ConfigOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
            writer.WriteProperty("ConfigAfterOpts", instance.ConfigAfterOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            global::BeforeModuleStartConfig instance = (global::BeforeModuleStartConfig)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "ConfigOpts":
                        // The loaded list replaces the current ConfigOpts reference instead of
                        // being merged into it.
                        instance.ConfigOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
                        break;
                    case "ConfigAfterOpts":
                        instance.ConfigAfterOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
                        break;
                    case "Opts":
                        // Opts is loaded only if the data already contains it, because WriteObject
                        // here never writes this name. Its elements are typed by the
                        // IOptionFunction interface.
                        instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
                        break;
                    case "AfterOpts":
                        // AfterOpts follows the same rule as Opts: it is assigned only when the
                        // stored data carries the name.
                        instance.AfterOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
                        break;
                    default:
                        // Any other name is skipped, and fields not found in the data keep their
                        // current values.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new config is created and filled by the overload above.
            global::BeforeModuleStartConfig instance = new global::BeforeModuleStartConfig();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BeforeModuleStartConfigArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Needs the element serializer's Instance set beforehand, or null reaches the base.
        /// </summary>
        public ES3UserType_BeforeModuleStartConfigArray() : base(typeof(global::BeforeModuleStartConfig[]), ES3UserType_BeforeModuleStartConfig.Instance)
        {
            Instance = this;
        }
    }
}
