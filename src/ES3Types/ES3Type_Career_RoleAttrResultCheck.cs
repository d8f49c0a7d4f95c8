/*
 * Serializes MOD.Career_RoleAttrResultCheck and arrays of it for Easy Save 3. Three of its seven
 * properties are enums of three different types: hero attribute, explore skill and role extra
 * attribute. All three go through the single ES3Type_enum serializer, and on load the generic type
 * argument of each Read picks the concrete enum. The other four are three booleans and the Id
 * string. Reading is key-driven with unknown keys skipped, and the parameterless overload only
 * supplies a fresh object to the populating one.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "CheckAttr", "CheckSkill", "CheckEx", "IsAdd", "CheckChangeTarget", "IsAlly", "Id"})]
    public class ES3UserType_MOD_Career_RoleAttrResultCheck : ES3ObjectType
    {
        // Null until constructed; the array serializer reads it once when it is built.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_RoleAttrResultCheck() : base(typeof(MOD.Career_RoleAttrResultCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_RoleAttrResultCheck)obj;
            
            // The three enum writes share one serializer. Only the key records which enum a value
            // belongs to, so "CheckAttr" and "CheckSkill" must not be swapped.
            writer.WriteProperty("CheckAttr", instance.CheckAttr, ES3Type_enum.Instance);
            writer.WriteProperty("CheckSkill", instance.CheckSkill, ES3Type_enum.Instance);
            writer.WriteProperty("CheckEx", instance.CheckEx, ES3Type_enum.Instance);
            writer.WriteProperty("IsAdd", instance.IsAdd, ES3Type_bool.Instance);
            writer.WriteProperty("CheckChangeTarget", instance.CheckChangeTarget, ES3Type_bool.Instance);
            writer.WriteProperty("IsAlly", instance.IsAlly, ES3Type_bool.Instance);
            writer.WriteProperty("Id", instance.Id, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_RoleAttrResultCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                // Order in the data is irrelevant. Example: data {"IsAlly", "CheckEx"} sets IsAlly
                // and CheckEx and leaves the other five fields as they were.
                switch(propertyName)
                {
                    
                    case "CheckAttr":
                        // EHeroAttribute is referenced from the global namespace, as are
                        // ERoleExtraAttribute below and EDiceResult and ESanState elsewhere.
                        instance.CheckAttr = reader.Read<global::EHeroAttribute>(ES3Type_enum.Instance);
                        break;
                    case "CheckSkill":
                        // EExploreSkill comes from GamePlayEvent, a different owner than the two
                        // global enums beside it.
                        instance.CheckSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
                        break;
                    case "CheckEx":
                        instance.CheckEx = reader.Read<global::ERoleExtraAttribute>(ES3Type_enum.Instance);
                        break;
                    case "IsAdd":
                        instance.IsAdd = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CheckChangeTarget":
                        instance.CheckChangeTarget = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsAlly":
                        instance.IsAlly = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Id":
                        instance.Id = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // An unknown key is skipped and does not stop the remaining keys from loading.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Defaults set by this constructor stand for any of the seven keys absent from the
            // save.
            var instance = new MOD.Career_RoleAttrResultCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Career_RoleAttrResultCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer must already be constructed, since its static Instance is read
		/// here.
		/// </summary>
		public ES3UserType_MOD_Career_RoleAttrResultCheckArray() : base(typeof(MOD.Career_RoleAttrResultCheck[]), ES3UserType_MOD_Career_RoleAttrResultCheck.Instance)
		{
			Instance = this;
		}
	}
}
