/*
 * Converts TraitCheck objects to and from five ES3 properties and provides an array form of them.
 * Nested values are delegated: Target goes through the GamePlayEvent_TargetData serializer and Id
 * through the MOD_NameToId serializer, each referenced by its static Instance. The scalar fields
 * use the built-in string and bool serializers. ReadObject matches stored names against the same
 * strings WriteObject uses.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"RoleKey", "Target", "Id", "IsExit", "_key"})]
	public class ES3UserType_TraitCheck : ES3ObjectType
	{
        public static ES3Type Instance = null;

        public ES3UserType_TraitCheck() : base(typeof(global::TraitCheck))
        {
			Instance = this;
			priority = 1;
		}


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::TraitCheck)obj;
			
            #region Attributes
			writer.WriteProperty("RoleKey", instance.RoleKey, ES3Type_string.Instance);
			writer.WriteProperty("Target", instance.Target, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("Id", instance.Id, ES3UserType_MOD_NameToId.Instance);
			writer.WriteProperty("IsExit", instance.IsExit, ES3Type_bool.Instance);
			// _key is written like any other field; the string name here is the stored key, so it
			// must match the case in ReadObject or the value is skipped on load.
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
			#endregion
		}

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::TraitCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "RoleKey":
						instance.RoleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Target":
						instance.Target = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Id":
						instance.Id = reader.Read<MOD.NameToId>(ES3UserType_MOD_NameToId.Instance);
						break;
					case "IsExit":
						instance.IsExit = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
            var instance = new global::TraitCheck();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_TraitCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Pairs the TraitCheck[] type with the element serializer's Instance as it stands when
        /// this constructor runs.
        /// </summary>
        public ES3UserType_TraitCheckArray() : base(typeof(global::TraitCheck[]), ES3UserType_TraitCheck.Instance)
        {
            Instance = this;
        }
    }
}
