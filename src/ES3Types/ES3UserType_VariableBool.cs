/*
 * Saves and loads a VariableBool through ES3 by its _sources list of RecordValue<bool> entries.
 * Writing looks up the list's serializer from the type manager; loading either fills an instance
 * it is given or, through the one-argument overload, builds a new VariableBool and fills that. Any
 * saved name other than _sources is skipped. The array type reuses this type's Instance for each
 * element.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve, ES3Properties("_sources")]
	public class ES3UserType_VariableBool : ES3ObjectType
	{
        public static ES3Type Instance = null;
        public ES3UserType_VariableBool() : base(typeof(global::VariableBool))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::VariableBool)obj;
            writer.WriteProperty("_sources", instance._sources, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<RecordValue<System.Boolean>>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::VariableBool)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "_sources":
                        // The stored list replaces _sources as a whole rather than being merged
                        // into the existing list.
                        instance._sources = reader.Read<System.Collections.Generic.List<RecordValue<System.Boolean>>>();
                        break;
                    default:
                        reader.Skip();
                        break;
			}
		}
		}

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // The parameterless constructor creates the object, and the two-argument overload then
            // fills it from the reader.
            var instance = new global::VariableBool();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_VariableBoolArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_VariableBoolArray() : base(typeof(global::VariableBool[]), ES3UserType_VariableBool.Instance)
		{
			Instance = this;
		}
	}
}
